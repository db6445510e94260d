using UnityEngine;

/// <summary>
/// Установка самого себя в точку относительно своего скролл рект.
/// </summary>
[ExecuteInEditMode]
public class InsideScrollRect : MonoBehaviour
{
    // Класс, у которого может быть якорь.
    [HideInInspector]
    public tk2dUILayout base_lay;

    // Родитель, в который будет вложен анкор.
    [HideInInspector]
    public tk2dSlicedSprite parent_spr;

    // Сама стойка Анкора.
    public AnchorType anchor;

    // Смещения по всем осям в якоре.
    [HideInInspector]
    public Vector3 xyz_offset;

    [HideInInspector]
    public bool size_horizontal;

    [HideInInspector]
    public bool size_vertical;

    [HideInInspector]
    public Vector4 size_offset;

    [HideInInspector]
    public Vector2 scrollable_size = new Vector2(200, 300);

    // Скроллируемая область для управления скроллом.
    private tk2dUIScrollableArea this_scrollable_area;

    // Коллайдер для управления листом.
    private BoxCollider this_box_collider;

    // Константа, которая уменьшает числа вдвое.
    private const float COEF_CONST = 0.5f;

    private Vector2 vec_target = Vector2.zero;
    private float coef = 100f;
    private float dc;

    /// <summary>
    /// Начальная установка.
    /// </summary>
    private void Start()
    {
        base_lay = GetComponent <tk2dUILayout>();
        this_scrollable_area = GetComponent<tk2dUIScrollableArea>();
        this_box_collider = GetComponent<BoxCollider>();

        // Falls back to a sliced sprite on the direct parent. Without one, Start positions
        // nothing.
        if (!parent_spr)
            parent_spr = this.transform.parent.GetComponent<tk2dSlicedSprite>();

        if (parent_spr != null)
            performCurAnchor();
    }

    /// <summary>
    /// Применение текущих настроек на якорь.
    /// </summary>
    private void performCurAnchor()
    {
        // Получаем размер родителя.
        vec_target = parent_spr.dimensions;

        // The order matters: first the own anchor point, then the parent-anchor shift, then
        // xyz_offset. changeParentOffset reads the dc and coef set by changeAnchorPosition, so it
        // must run after it.
        this.transform.localPosition = changeAnchorPosition(vec_target);

        Vector3 offset_pos = changeParentOffset();

        // Y is subtracted, so a positive offset moves the object down.
        this.transform.localPosition = new Vector3(
            this.transform.localPosition.x + offset_pos.x, 
            this.transform.localPosition.y - offset_pos.y, 
            this.transform.localPosition.z);

        // Both calls use vec_target set above, so they must come after the anchor step.
        finalScrollableArea();
        finalPosition();
    }

    private void finalScrollableArea()
    {
        // The visible length equals the parent height. The collider covers the parent rectangle,
        // running right and down from the local origin: a 200×300 parent gives size (200, 300) and
        // centre (100, -150).
        this_scrollable_area.VisibleAreaLength = vec_target.y;
        this_box_collider.size = new Vector3(
            vec_target.x,
            vec_target.y,
            this_box_collider.size.z);

        this_box_collider.center = new Vector3(
            vec_target.x / 2,
            -vec_target.y / 2,
            this_box_collider.size.z);
    }

    private void finalPosition()
    {
        this.transform.localPosition = new Vector3(
            this.transform.localPosition.x + xyz_offset.x,
            this.transform.localPosition.y - xyz_offset.y,
            this.transform.localPosition.z + xyz_offset.z);
    }

    /// <summary>
    /// Определение точки, с учетом текущего якоря.
    /// </summary>
    /// <returns>
    /// Новая позиция по текущему якорю.
    /// </returns>
    /// <param name="vec_target">Размер родителя.</param>
    private Vector3 changeAnchorPosition(Vector2 vec_target)
    {
        // Вычисляем координаты в зависимости от размера
        // проигрывателя и позиции кнопки, в которую вкладывается
        // друг от друга.
        coef = COEF_CONST * vec_target.y;
        // dc is half the parent width and coef half its height: a 200×300 parent gives coef 150
        // and dc (200/300)·150 = 100. A zero height makes the ratio infinite or NaN.
        dc = ((vec_target.x / vec_target.y) * coef);

        switch (anchor)
        {
            case AnchorType.DownLeft:
                return new Vector3(-dc, -coef);

            case AnchorType.DownRight:
                return new Vector3(dc, -coef);

            case AnchorType.DownCenter:
                return new Vector3(0, -coef);

            case AnchorType.MiddleLeft:
                return new Vector3(-dc, 0);

            case AnchorType.MiddleRight:
                return new Vector3(dc, 0);

            case AnchorType.MiddleCenter:
                return new Vector3(0, 0);

            case AnchorType.UpperLeft:
                return new Vector3(-dc, coef);

            case AnchorType.UpperRight:
                return new Vector3(dc, coef);

            case AnchorType.UpperCenter:
                return new Vector3(0, coef);
        }

        // An anchor value not listed in the switch leaves the object at the local origin.
        return Vector3.zero;
    }

    /// <summary>
    /// Смещение новой позиции, согласно якорю родителя.
    /// </summary>
    /// <returns>The parent offset.</returns>
    private Vector3 changeParentOffset()
    {
        // For the same corner, these signs are the horizontal mirror of changeAnchorPosition:
        // LowerLeft gives +dc where DownLeft gives -dc.
        switch (parent_spr.anchor)
        {
            case tk2dBaseSprite.Anchor.LowerLeft:
                return new Vector3(dc, -coef);

            case tk2dBaseSprite.Anchor.LowerRight:
                return new Vector3(-dc, -coef);

            case tk2dBaseSprite.Anchor.LowerCenter:
                return new Vector3(0, -coef);

            case tk2dBaseSprite.Anchor.MiddleLeft:
                return new Vector3(dc, 0);

            case tk2dBaseSprite.Anchor.MiddleRight:
                return new Vector3(-dc, 0);

            case tk2dBaseSprite.Anchor.MiddleCenter:
                return new Vector3(0, 0);

            case tk2dBaseSprite.Anchor.UpperLeft:
                return new Vector3(dc, coef);

            case tk2dBaseSprite.Anchor.UpperRight:
                return new Vector3(-dc, coef);

            case tk2dBaseSprite.Anchor.UpperCenter:
                return new Vector3(0, coef);
        }

        return Vector3.zero;
    }
    /// <summary>
    /// Recomputes everything from the parent's current dimensions and anchor. parent_spr must
    /// already be set.
    /// </summary>
    public void forceUpdateAnchors()
    {
        performCurAnchor();
    }
}
