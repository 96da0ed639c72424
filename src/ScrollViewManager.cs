/*
 * Fills a scroll list with ItemFrame children built from Item data, and tracks one focused item by
 * its id, drawing that item's frame enlarged. A focus change resets the old frame's scale before
 * storing the new id, and the lock can freeze the focus.
 */
using UnityEngine;

public class ScrollViewManager : MonoBehaviour
{
    public GameObject itemFramePrefab;
    public RectTransform content;

    /// <summary>
    /// Holds an ItemFrame id, not a child position; FindFocusedItem compares it against GetId().
    /// </summary>
    [SerializeField]
    int focusedItem = 0;
    bool lockFocusedItem = false;

    private void Start()
    {
        SetFocusFX();
    }

    public void SetupScrollView(Item[] items)
    {
        for (int i = 0; i < items.Length; i++)
        {
            var itemFrame = GameObject.Instantiate(itemFramePrefab, transform.position, Quaternion.identity, content);
            // Each frame receives its item's id, which focusedItem is later matched against.
            itemFrame.GetComponent<ItemFrame>().SetupItemFrame(items[i].sprite, items[i].rulerSprite,
                items[i].iconOneSprite, items[i].iconTwoSprite, items[i].sound, items[i].GetId());
        }
    }

    public int GetFocusedItemIndex()
    {
        return focusedItem;
    }

    public void SetFocusedItemIndex(int itemIndex)
    {
        // While locked, the focus and the scale effect both stay unchanged.
        if (lockFocusedItem) return;

        // Must run before the id changes, because FindFocusedItem uses focusedItem to locate the
        // frame it resets.
        RemoveFocusFX();
        focusedItem = itemIndex;
        SetFocusFX();
    }

    void SetFocusFX()
    {
        var focusedItemFrame = FindFocusedItem();

        if (!focusedItemFrame) return;

        // The focused frame is drawn 10% larger; RemoveFocusFX sets it back to 1.
        focusedItemFrame.gameObject.transform.localScale = new Vector2(1.1f, 1.1f);
    }

    void RemoveFocusFX()
    {
        var focusedItemFrame = FindFocusedItem();

        if (!focusedItemFrame) return;

        focusedItemFrame.gameObject.transform.localScale = new Vector2(1f, 1f);
    }

    public void RemoveFocusedItem()
    {
        var focusedItemFrame = FindFocusedItem();

        if (!focusedItemFrame) return;

        Destroy(focusedItemFrame.gameObject);
    }

    public ItemFrame FindFocusedItem()
    {
        // Searches the current children on every call and returns the first frame with a matching
        // id, or null if none matches.
        var itemFrames = content.GetComponentsInChildren<ItemFrame>();

        foreach (var itemFrame in itemFrames)
        {
            if (itemFrame.GetId() != focusedItem)
            {
                continue;
            }

            return itemFrame;
        }

        return null;
    }

    public void ToggleFocusedItemLock(bool toggle)
    {
        lockFocusedItem = toggle;
    }
}
