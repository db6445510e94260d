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

    // Fits the rect to the texts inside it (the bounds of the text each one holds), so its size can be read at once.
    public static void resizeRectTransforms(RectTransform rect_transform)
    {
        Vector2 min = Vector2.zero, max = Vector2.zero;
        foreach (tk2dTextMesh tm in rect_transform.GetComponentsInChildren<tk2dTextMesh>())
        {
            Bounds bounds = tm.GetEstimatedMeshBoundsForString(tm.text);
            Vector2 center = rect_transform.InverseTransformPoint(tm.transform.position) + bounds.center;
            min = Vector2.Min(min, center - (Vector2)bounds.extents);
            max = Vector2.Max(max, center + (Vector2)bounds.extents);
        }
        rect_transform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, max.x - min.x);
        rect_transform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, max.y - min.y);
    }
}
