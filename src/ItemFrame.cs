/*
 * Shows one item in the scroll view and reports player input: hovering makes its id the focused
 * index and plays its sound, and clicking locks that focus and opens GameManager's confirm popup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ItemFrame : MonoBehaviour, IPointerEnterHandler
{
    public Image itemImage;
    public Image rulerImage;
    public Image icon1Image;
    public Image icon2Image;

    public AudioClip itemSound;

    public int id;
    private AudioSource audioSource;

    public void SetupItemFrame(Sprite img, Sprite rulerImg, Sprite icon1Img, Sprite icon2Img, AudioClip sound, int id)
    {
        itemImage.sprite = img;
        rulerImage.sprite = rulerImg;
        icon1Image.sprite = icon1Img;
        icon2Image.sprite = icon2Img;
        itemSound = sound;
	    // The AudioSource is fetched here, so OnPointerEnter needs SetupItemFrame to have run
	    // first.
	    audioSource = GetComponent<AudioSource>();

        this.id = id;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // FindObjectOfType searches the scene again on each hover and uses the first
        // ScrollViewManager found.
        FindObjectOfType<ScrollViewManager>().SetFocusedItemIndex(id);
	    audioSource.PlayOneShot(itemSound);
    }

    public void OnClick()
    {
        FindObjectOfType<ScrollViewManager>().ToggleFocusedItemLock(true);
        FindObjectOfType<GameManager>().ConfirmItemPopup();
    }

    public int GetId()
    {
        return this.id;
    }
}
