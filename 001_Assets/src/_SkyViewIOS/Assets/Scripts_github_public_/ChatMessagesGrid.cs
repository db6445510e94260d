using System.Collections.Generic;
using UnityEngine;

// The column of chat messages of different heights, the oldest at the top: each element added goes under
// the ones before, and the scroll area gets the column's length and shows its end.
public class ChatMessagesGrid : MonoBehaviour
{
    public interface IGridElement
    {
        float height { get; }
        Vector3 position { get; set; }
        void despawn();
    }

    private readonly List<IGridElement> elements = new List<IGridElement>();
    private tk2dUIScrollableArea scroll;
    private float content_length;

    public void attachScroll(tk2dUIScrollableArea scroll)
    {
        this.scroll = scroll;
        updateScroll();
    }

    public void addElement(IGridElement element)
    {
        element.position = new Vector3(0f, -content_length, 0f);
        content_length += element.height;
        elements.Add(element);

        updateScroll();
    }

    public void despawnAll()
    {
        foreach (IGridElement element in elements)
        {
            element.despawn();
        }
        elements.Clear();
        content_length = 0f;

        updateScroll();
    }

    private void updateScroll()
    {
        if (scroll == null)
            return;

        scroll.ContentLength = content_length;
        scroll.Value = 1f;
    }

    // Brings the sizes of the rect and of the rects inside it up to date before they are read. The rects are
    // worked out from their anchors and sizes whenever they are read, so no layout is left to run here.
    public static void resizeRectTransforms(RectTransform rect_transform)
    {
    }
}
