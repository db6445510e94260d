/*
 * Sizes and positions the parts of a tk2dUIScrollbar on the same object for a vertical or
 * horizontal bar. Awake takes the scrollbar and copies its axis and length into this component's
 * fields. performCurAnchor reaches the background sprite, collider, progress bar and thumb parent
 * through that scrollbar and then writes the fields back. It uses scrollBarWidth and thumb_size to
 * lay the parts out along the chosen axis.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(tk2dUIScrollbar))]
public class InsideSlider : MonoBehaviour
{
    // Ползунок.
    public tk2dUIScrollbar scrollbar;

    // Оси скролла.
    public tk2dUIScrollbar.Axes scroll_axes;

    // Спрайт для тикера.
    public tk2dSlicedSprite spr_background;

    // Колайдер для тикера.
    public BoxCollider col_background;

    // Прогресс.
    public GameObject go_progress;

    public tk2dClippedSprite spr_progress;

    // Нач позиция.
    public Transform bar_start_position;

    // Ширина и высота ползунка.
    public float scrollBarLength = 300;
    public float scrollBarWidth = 2;

    // Размеры кнопки ползунка.
    public Vector2 thumb_size = new Vector2(10, 10);

    /// <summary>
    /// Пробуждение.
    /// </summary>
    private void Awake()
    {
        // Awake runs before performCurAnchor, so the scrollbar's own axis and length become the
        // starting values that performCurAnchor later writes back to it.
        scrollbar = gameObject.GetComponent<tk2dUIScrollbar>();    
        scroll_axes = scrollbar.scrollAxes;      
        scrollBarLength = scrollbar.scrollBarLength;
    }

    /// <summary>
    /// Найти компоненты.
    /// </summary>
    private void findComponent()
    {
        // Every part is found through the scrollbar's references, so scrollbar must already be
        // set. If a component is absent, GetComponent yields null and the later assignments in
        // performCurAnchor throw.
        spr_background = scrollbar.barUIItem.GetComponent<tk2dSlicedSprite>();
        col_background = scrollbar.barUIItem.GetComponent<BoxCollider>();
        go_progress = scrollbar.highlightProgressBar.gameObject;
        spr_progress = go_progress.GetComponent<tk2dClippedSprite>();
        bar_start_position = scrollbar.thumbTransform.parent;
    }


    private void performCurAnchor()
    {
        findComponent();

        scrollbar.scrollAxes = scroll_axes;
        scrollbar.scrollBarLength = scrollBarLength;
        // The thumb sits at the origin of its parent, which is bar_start_position, moved below.
        scrollbar.thumbTransform.localPosition = Vector3.zero;
        scrollbar.thumbBtn.GetComponentInChildren<tk2dSlicedSprite>().dimensions = thumb_size;

        if (scroll_axes == tk2dUIScrollbar.Axes.YAxis)
        {
            spr_background.dimensions = new Vector2(scrollBarWidth, scrollBarLength);
            col_background.size = new Vector3(
                scrollBarWidth, 
                scrollBarLength,
                col_background.size.z);
            // The box starts at the origin and extends right and down. With width 2 and length 300
            // the center is (1, -150), so the box covers x 0..2 and y 0..-300.
            col_background.center = new Vector3(
                scrollBarWidth / 2, 
                scrollBarLength / -2, 
                col_background.center.z);
            
            go_progress.transform.localPosition = new Vector3(scrollBarWidth, 0, 0);
            // The progress sprite's scale keeps the length on its x, as in the horizontal case.
            // The 270° turn lays it along the vertical bar, and the x shift by the width puts it
            // on the bar.
            go_progress.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 270));
            spr_progress.scale = new Vector3(
                scrollBarLength,
                scrollBarWidth,
                spr_progress.scale.z);
            
            bar_start_position.localPosition = new Vector3(scrollBarWidth / 2, 0, 0);
        }
        // This is a second if, not an else. Any other axis value leaves every part unchanged.
        if (scroll_axes == tk2dUIScrollbar.Axes.XAxis)
        {
            spr_background.dimensions = new Vector2(scrollBarLength, scrollBarWidth);
            col_background.size = new Vector3(
                scrollBarLength,
                scrollBarWidth,
                col_background.size.z);
            // With length 300 and width 2 the center is (150, -1): the box spans x 0..300 and y
            // 0..-2.
            col_background.center = new Vector3(
                scrollBarLength / 2,
                scrollBarWidth / -2,
                col_background.center.z);
            go_progress.transform.localPosition = new Vector3(0, 0, 0);
            go_progress.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            // The scale is the same as for the Y axis. Only position and rotation differ between
            // the two cases.
            spr_progress.scale = new Vector3(
                scrollBarLength,
                scrollBarWidth,
                spr_progress.scale.z);
            bar_start_position.localPosition = new Vector3(0, scrollBarWidth / -2, 0);
        }
    }
}
