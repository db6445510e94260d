using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays out the anchors of its active children one after another: the i-th one gets as its xyz_offset
/// offset_main plus its cell, count_in_line cells in a line offset_item.x apart, the lines offset_item.y apart
/// (going down, as xyz_offset.y does).
/// </summary>
public class InsideAnchorConteiner : MonoBehaviour
{
    // Offset of the first child.
    public Vector2 offset_main;

    // Step to the next child in a line (x) and to the next line (y).
    public Vector2 offset_item = new Vector2(100, 100);

    public int count_in_line = 1;

    // The anchors laid out, in order.
    [HideInInspector]
    public List<InsideAnchor> listChild = new List<InsideAnchor>();

    /// <summary>
    /// Collects the anchors of the active children, in their order.
    /// </summary>
    public void autoFindChild()
    {
        listChild.Clear();

        foreach (Transform child in transform)
        {
            if (!child.gameObject.activeSelf)
                continue;

            InsideAnchor inside_anchor = child.GetComponent<InsideAnchor>();
            if (inside_anchor != null)
                listChild.Add(inside_anchor);
        }
    }

    /// <summary>
    /// The offsets of the children in the layout, in the order of listChild.
    /// </summary>
    public List<Vector2> getPosition()
    {
        autoFindChild();

        int line_count = Mathf.Max(1, count_in_line);
        List<Vector2> positions = new List<Vector2>();
        for (int i = 0; i < listChild.Count; i++)
        {
            positions.Add(new Vector2(
                offset_main.x + (i % line_count) * offset_item.x,
                offset_main.y + (i / line_count) * offset_item.y));
        }

        return positions;
    }

    public void forceUpdateAnchors()
    {
        List<Vector2> positions = getPosition();

        for (int i = 0; i < positions.Count; i++)
        {
            InsideAnchor inside_anchor = listChild[i];
            inside_anchor.xyz_offset = new Vector3(positions[i].x, positions[i].y, inside_anchor.xyz_offset.z);
            inside_anchor.forceUpdateAnchors();
        }
    }

    /// <summary>
    /// Moves the children to their places in the layout over the time.
    /// </summary>
    public void forceUpdateAnchors(float time)
    {
        List<Vector2> positions = getPosition();

        for (int i = 0; i < positions.Count; i++)
        {
            InsideAnchor inside_anchor = listChild[i];
            StartCoroutine(TweenUI.tweenInsideAnchorOptimized(
                inside_anchor,
                inside_anchor.xyz_offset,
                new Vector3(positions[i].x, positions[i].y, inside_anchor.xyz_offset.z),
                time));
        }
    }
}
