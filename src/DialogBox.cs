/*
 * Writes a speaker name and a phrase into two UI Text fields; GameManager clears both by passing
 * empty strings.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogBox : MonoBehaviour
{
    public Text textName;
    public Text textPhrase;


    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void DisplayText(string name, string phrase)
    {
        textName.text = name;
        textPhrase.text = phrase;
    }
}
