/*
 * Holds one item's sprites, sound and request phrases; GameManager sets each item's id to its
 * array index through SetId.
 */
using System;
using UnityEngine;
using NaughtyAttributes;

[Serializable]
public class Item
{
    public string name;
    [NaughtyAttributes.ShowAssetPreview(64, 64)]
    public Sprite sprite;
    public Sprite rulerSprite;
    public Sprite iconOneSprite;
    public Sprite iconTwoSprite;
    public AudioClip sound;
    [TextArea]
    public string[] phrases;

    private int id;

    public int GetId()
    {
        return id;
    }

    public void SetId(int itemId)
    {
        id = itemId;
    }

    /// <summary>
    /// Random.Range with ints excludes its upper bound, so every index from 0 to Length-1 can come
    /// up; an empty array returns a fixed fallback text.
    /// </summary>
    public string GetRandomPhrase()
    {
        if(phrases.Length == 0)
        {
            return "Nenhuma frase seu animal!!!!!";
        }
        else if (phrases.Length > 1)
        {
            return phrases[UnityEngine.Random.Range(0, phrases.Length)];
        }
        else
        {
            return phrases[0];
        }
    }
}
