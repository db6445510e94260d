/*
 * Places the object in world space at a corner, edge midpoint or center of the tk2dCamera screen
 * extents, measured from the world origin, plus offsets. The position is set at once, then set
 * again at the end of the frame from the stored anchor_pos.
 */
using System.Collections;
using UnityEngine;

// Установка своего положения
[ExecuteInEditMode]
public class MyAnchor : MonoBehaviour
{
    private tk2dCamera camera2d;
    private Vector2 vec_native;
    private Vector2 vec_target;
    private float diff;

    public AnchorType anchor;

    public float x_offset;
    public float y_offset;

    private Vector2 anchor_pos;

    private void Start()
    {
        findCamera();
        performCurAnchor();
    }

    private void findCamera()
    {
        // GameObject.Find returns null when no object has that name, and GetComponent then throws.
        camera2d = GameObject.Find("tk2dCamera").GetComponent<tk2dCamera>();
    }

    private void performCurAnchor()
    {
        if (camera2d == null)
            findCamera();

        vec_target = new Vector2(camera2d.ScreenExtents.width, camera2d.ScreenExtents.height);

        // Вычисляем координаты в зависимости от размера
        // проигрывателя и позиции кнопки, в которую вкладывается
        // друг от друга.
        diff = vec_target.x / vec_target.y;
        // diff * coef equals half the width. For 1024×768, coef is 384 and diff * coef is 512, so
        // UpperLeft gives (-512, 384).
        float coef = vec_target.y / 2;

        // An anchor value not listed keeps the previous anchor_pos.
        switch (anchor)
        {
            case AnchorType.DownLeft:
                anchor_pos = new Vector2(-diff * coef, -coef);
                break;

            case AnchorType.DownRight:
                anchor_pos = new Vector2(diff * coef, -coef);
                break;

            case AnchorType.DownCenter:
                anchor_pos = new Vector2(0, -coef);
                break;

            case AnchorType.MiddleLeft:
                anchor_pos = new Vector2(-diff * coef, 0);
                break;

            case AnchorType.MiddleRight:
                anchor_pos = new Vector2(diff * coef, 0);
                break;

            case AnchorType.MiddleCenter:
                anchor_pos = new Vector2(0, 0);
                break;

            case AnchorType.UpperLeft:
                anchor_pos = new Vector2(-diff * coef, coef);
                break;

            case AnchorType.UpperRight:
                anchor_pos = new Vector2(diff * coef, coef);
                break;

            case AnchorType.UpperCenter:
                anchor_pos = new Vector2(0, coef);
                break;
        }

        // x_offset moves the object right, while y_offset is subtracted and so moves it down. z is
        // kept.
        this.transform.position = new Vector3(
            anchor_pos.x + x_offset, 
            anchor_pos.y - y_offset,
            this.transform.position.z);


        // The repeat at the end of the frame reuses anchor_pos and the offsets, re-reads only z,
        // and is skipped if the object is inactive then.
        StartCoroutine(changePosition100percent());
    }

    IEnumerator changePosition100percent()
    {
        yield return new WaitForEndOfFrame();

        if (this.gameObject.activeSelf)
            this.transform.position = new Vector3(
            anchor_pos.x + x_offset, 
            anchor_pos.y - y_offset,
            this.transform.position.z);
    }

    /// <summary>
    /// Public entry point that recomputes the position from the current camera extents and anchor.
    /// </summary>
    public void forceUpdateAnchors()
    {
        performCurAnchor();
    }

    /// <summary>
    /// Applies the anchor once now and once more after the end of the frame.
    /// </summary>
    IEnumerator updateCorutine()
    {
        performCurAnchor();
        yield return new WaitForEndOfFrame();
        performCurAnchor();
    }
}
