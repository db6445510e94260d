using UnityEngine;

/// <summary>
/// Установка самого себя в точку относительно родителя.
/// Places its object at the anchor point of its parent sprite (parent_spr; without one, the screen of the
/// 2D camera less the borders of size_offset_camera), moved by xyz_offset (x to the right, y down, z as the local z).
/// With size_horizontal / size_vertical its own sliced sprite takes the width / height of those bounds, its edges
/// moved by size_offset (left, top, right, bottom: x and z to the right, y and w down); size_from_camera_height
/// takes the height of the screen instead.
/// </summary>
[ExecuteInEditMode]
public class InsideAnchor : MonoBehaviour
{
    // Родитель, в который вложен анкор.
    public tk2dSlicedSprite parent_spr;

    // Сама стойка Анкора.
    public AnchorType anchor = AnchorType.MiddleCenter;

    // Смещения по всем осям в якоре.
    public Vector3 xyz_offset;

    public bool size_horizontal;
    public bool size_vertical;
    public Vector4 size_offset;

    public bool size_from_camera_height;

    // Borders kept from the screen's edges: left, right, top, bottom.
    public Vector4 size_offset_camera;

    private void Start()
    {
        performCurAnchor();
    }

    public void forceUpdateAnchors()
    {
        performCurAnchor();
    }

    /// <summary>
    /// This anchor and then the anchors inside it, parents first.
    /// </summary>
    public void forceUpdateChildAnchors()
    {
        foreach (InsideAnchor inside_anchor in GetComponentsInChildren<InsideAnchor>(true))
        {
            inside_anchor.performCurAnchor();
        }
    }

    private void performCurAnchor()
    {
        // A sprite inside this object cannot be the one it is placed against.
        if (parent_spr != null && isInside(parent_spr.transform))
            parent_spr = null;

        if (parent_spr == null && transform.parent != null)
            parent_spr = transform.parent.GetComponent<tk2dSlicedSprite>();

        Transform bounds_space;
        Rect bounds;
        if (parent_spr != null)
        {
            bounds_space = parent_spr.transform;
            bounds = spriteRect(parent_spr);
        }
        else
        {
            tk2dCamera camera2d = tk2dCamera.Instance;
            if (camera2d == null)
                return;

            bounds_space = camera2d.transform;
            bounds = cameraRect(camera2d);
        }

        changeSize(bounds);

        Vector2 anchor_pos = anchorPosition(bounds);
        transform.position = bounds_space.TransformPoint(new Vector3(
            anchor_pos.x + xyz_offset.x,
            anchor_pos.y - xyz_offset.y,
            0f));

        transform.localPosition = new Vector3(
            transform.localPosition.x,
            transform.localPosition.y,
            xyz_offset.z);
    }

    private bool isInside(Transform other)
    {
        for (; other != null; other = other.parent)
        {
            if (other == transform)
                return true;
        }

        return false;
    }

    private void changeSize(Rect bounds)
    {
        if (!size_horizontal && !size_vertical && !size_from_camera_height)
            return;

        tk2dSlicedSprite this_spr = GetComponent<tk2dSlicedSprite>();
        if (this_spr == null)
            return;

        Vector2 dimensions = this_spr.dimensions;

        if (size_horizontal)
            dimensions.x = bounds.width - size_offset.x + size_offset.z;

        if (size_vertical)
            dimensions.y = bounds.height - size_offset.y + size_offset.w;

        if (size_from_camera_height && tk2dCamera.Instance != null)
            dimensions.y = cameraRect(tk2dCamera.Instance).height - size_offset.y + size_offset.w;

        this_spr.dimensions = dimensions;
    }

    private Rect cameraRect(tk2dCamera camera2d)
    {
        Rect extents = camera2d.ScreenExtents;

        return new Rect(
            extents.x + size_offset_camera.x,
            extents.y + size_offset_camera.w,
            extents.width - size_offset_camera.x - size_offset_camera.y,
            extents.height - size_offset_camera.z - size_offset_camera.w);
    }

    /// <summary>
    /// The sprite's rectangle in its own space: its anchor is the point at its transform.
    /// </summary>
    private static Rect spriteRect(tk2dSlicedSprite spr)
    {
        Vector2 dimensions = spr.dimensions;
        float x = 0f;
        float y = 0f;

        switch (spr.anchor)
        {
            case tk2dBaseSprite.Anchor.LowerCenter:
            case tk2dBaseSprite.Anchor.MiddleCenter:
            case tk2dBaseSprite.Anchor.UpperCenter:
                x = -dimensions.x / 2;
                break;

            case tk2dBaseSprite.Anchor.LowerRight:
            case tk2dBaseSprite.Anchor.MiddleRight:
            case tk2dBaseSprite.Anchor.UpperRight:
                x = -dimensions.x;
                break;
        }

        switch (spr.anchor)
        {
            case tk2dBaseSprite.Anchor.MiddleLeft:
            case tk2dBaseSprite.Anchor.MiddleCenter:
            case tk2dBaseSprite.Anchor.MiddleRight:
                y = -dimensions.y / 2;
                break;

            case tk2dBaseSprite.Anchor.UpperLeft:
            case tk2dBaseSprite.Anchor.UpperCenter:
            case tk2dBaseSprite.Anchor.UpperRight:
                y = -dimensions.y;
                break;
        }

        return new Rect(x, y, dimensions.x, dimensions.y);
    }

    private Vector2 anchorPosition(Rect bounds)
    {
        switch (anchor)
        {
            case AnchorType.DownLeft:
                return new Vector2(bounds.xMin, bounds.yMin);

            case AnchorType.DownRight:
                return new Vector2(bounds.xMax, bounds.yMin);

            case AnchorType.DownCenter:
                return new Vector2(bounds.center.x, bounds.yMin);

            case AnchorType.MiddleLeft:
                return new Vector2(bounds.xMin, bounds.center.y);

            case AnchorType.MiddleRight:
                return new Vector2(bounds.xMax, bounds.center.y);

            case AnchorType.UpperLeft:
                return new Vector2(bounds.xMin, bounds.yMax);

            case AnchorType.UpperRight:
                return new Vector2(bounds.xMax, bounds.yMax);

            case AnchorType.UpperCenter:
                return new Vector2(bounds.center.x, bounds.yMax);
        }

        return bounds.center;
    }
}
