using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Раскладка своих детей по сетке.
/// The active children (less the ignored ones) go into cells of size_child, from offset_start
/// (x to the right, y down): a vertical grid has x_count cells in a row and its rows go down,
/// a horizontal one has y_count cells in a column and its columns go to the right.
/// </summary>
public class GridLayout : MonoBehaviour
{
    // Cells in a row (vertical grid).
    public int x_count = 1;

    // Cells in a column (horizontal grid).
    public int y_count = 1;

    // Size of one cell.
    public Vector2 size_child = new Vector2(100, 100);

    // Place of the first cell.
    public Vector2 offset_start = Vector2.zero;

    // The shift of one line that the dialogs move offset_start by.
    public float ofsset_item = 0f;

    // The children laid out, in order.
    [HideInInspector]
    public List<Transform> child_list = new List<Transform>();

    private readonly List<Transform> ignore_list = new List<Transform>();

    public int childCount
    {
        get { return child_list.Count; }
    }

    /// <summary>
    /// The child stays where it is and is not counted.
    /// </summary>
    public void addChildToIgnore(Transform child)
    {
        if (!ignore_list.Contains(child))
            ignore_list.Add(child);
    }

    /// <summary>
    /// Collects the active children, in their order.
    /// </summary>
    public void findChild()
    {
        child_list.Clear();

        foreach (Transform child in transform)
        {
            if (child.gameObject.activeSelf && !ignore_list.Contains(child))
                child_list.Add(child);
        }
    }

    public void clearChildren()
    {
        child_list.Clear();
    }

    public void updatePos()
    {
        updatePos(-1);
    }

    /// <summary>
    /// Lays out the children.
    /// </summary>
    /// <param name="last_idx">Index of the last cell to show: the cells up to it are centred on the grid's x (-1: no centring).</param>
    /// <param name="is_vertical">Rows going down (true) or columns going right (false).</param>
    public void updatePos(int last_idx, bool is_vertical = true)
    {
        findChild();

        int line_count = lineCount(is_vertical);

        float centre_x = 0f;
        if (last_idx >= 0)
        {
            int cells = is_vertical
                ? Mathf.Min(last_idx + 1, line_count)
                : (last_idx + line_count) / line_count;
            centre_x = -(cells - 1) * size_child.x / 2f;
        }

        for (int i = 0; i < child_list.Count; i++)
        {
            int in_line = i % line_count;
            int line = i / line_count;
            int column = is_vertical ? in_line : line;
            int row = is_vertical ? line : in_line;

            Transform child = child_list[i];
            child.localPosition = new Vector3(
                offset_start.x + column * size_child.x + centre_x,
                -(offset_start.y + row * size_child.y),
                child.localPosition.z);
        }
    }

    /// <summary>
    /// Sets the length of the scrollable area along its axis: the lines of cells up to last_idx.
    /// </summary>
    public void setContentLength(tk2dUIScrollableArea scroll, int last_idx)
    {
        bool is_vertical = scroll.scrollAxes == tk2dUIScrollableArea.Axes.YAxis;
        int line_count = lineCount(is_vertical);
        int lines = last_idx < 0 ? 0 : last_idx / line_count + 1;

        scroll.ContentLength = is_vertical
            ? offset_start.y + lines * size_child.y
            : offset_start.x + lines * size_child.x;
    }

    public void updatePosAndContentLength(tk2dUIScrollableArea scroll, bool is_vertical = true)
    {
        updatePos(-1, is_vertical);
        setContentLength(scroll, childCount - 1);
    }

    private int lineCount(bool is_vertical)
    {
        return Mathf.Max(1, is_vertical ? x_count : y_count);
    }
}
