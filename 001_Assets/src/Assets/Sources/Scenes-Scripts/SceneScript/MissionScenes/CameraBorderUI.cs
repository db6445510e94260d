/*
 * Keeps a mission camera inside scene bounds marked by placed GameObjects. Each side has a hard
 * limit and a base limit, and the base limit is blended between a zoomed-in marker and a default
 * marker according to the camera's field of view. Limits are tested by projecting them to screen
 * pixels. Corrections cast a ray from a screen point (just past an edge, or the screen center)
 * onto a plane through the limit and return the world offset from the limit to the hit. Callers
 * get lists of sides, base-to-hard ratios in the order up, down, left, right, and shift vectors.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraBorderUI : MonoBehaviour
{
    /// <summary>
    /// Offsets added to one axis each of a point, giving three points of the plane used for ray
    /// hits. The default (-1, 0, 1) gives p+(-1,0,0), p and p+(0,0,1), which is a horizontal plane
    /// at p's height.
    /// </summary>
    public Vector3 plane_rule = new Vector3(-1f, 0, 1);
    public GameObject hard_limit_up;
    public GameObject hard_limit_down;
    public GameObject hard_limit_left;
    public GameObject hard_limit_right;
    public GameObject base_limit_up;
    public GameObject base_limit_down;
    public GameObject base_limit_left;
    public GameObject base_limit_right;
    public GameObject base_limit_zoom_max_up;
    public GameObject base_limit_zoom_max_down;
    public GameObject base_limit_zoom_max_left;
    public GameObject base_limit_zoom_max_right;
    Camera main_camera;

    /// <summary>
    /// Fetched from Managers on first use and cached.
    /// </summary>
    private Camera mainCamera
    {
        get
        {
            if (null == main_camera)
            {
                main_camera = Managers.mainCamera();
            }
            return main_camera;
        }
    }
   
    /// <summary>
    /// True when the point's screen projection lies on the inner side of the given edge; only the
    /// axis of that edge is tested.
    /// </summary>
    private bool isVector3InCameraDirection(Vector3 position, DirectionForMissionBorder direction)
    {
        Vector3 screen_pixel = mainCamera.WorldToScreenPoint(position);
        return isInScreen(screen_pixel, direction);
    }

    public Vector3 centeredOn(Vector3 position)
    {
        Vector3 centered_pos = getShiftForCentered(position);
        return centered_pos;
    }

    /// <summary>
    /// Casts a ray through the screen center onto the plane through centered_pos and returns the
    /// offset from centered_pos to the hit. If the ray misses the plane, the hit stays
    /// Vector3.zero.
    /// </summary>
    private Vector3 getShiftForCentered(Vector3 centered_pos)
    {
        Vector3 width_pos = mainCamera.WorldToScreenPoint(centered_pos);
        // pixelWidth and pixelHeight are ints, so halving truncates: 1025 pixels gives 512. The
        // projected z is left as is and does not affect ScreenPointToRay.
        width_pos.x = mainCamera.pixelWidth / 2;
        width_pos.y = mainCamera.pixelHeight / 2;

        Vector3 plane_temp = centered_pos;
        Vector3 plane_temp2 = centered_pos;
        Vector3 plane_temp3 = centered_pos;

        plane_temp.x += plane_rule.x;
        plane_temp2.y += plane_rule.y;
        plane_temp3.z += plane_rule.z;

        Plane plane = new Plane(plane_temp, plane_temp2, plane_temp3);
        float enter = 0.0f;
        Vector3 getWidthVector = Vector3.zero;
        Ray ray = mainCamera.ScreenPointToRay(width_pos);
        
        if (plane.Raycast(ray, out enter))
        {
            getWidthVector = ray.GetPoint(enter);
        }
        return getWidthVector - centered_pos;
    }

    /// <summary>
    /// Returns the world offset from the chosen limit to the point where the view edge on that side
    /// meets the limit's plane.
    /// </summary>
    public Vector3 getShiftToMoveInLimit(DirectionForMissionBorder direction, bool is_hard_limit)
    {
        Vector3 limit_pos = limitPos(direction, is_hard_limit);
        return getShift(direction, limit_pos);
    }

    /// <summary>
    /// Hard limits are the markers' positions as they are, while base limits are blended by
    /// getLeprRatio. A direction in neither switch yields Vector3.zero.
    /// </summary>
    private Vector3 limitPos(DirectionForMissionBorder direction, bool is_hard_limit)
    {
        if (is_hard_limit)
        {
            switch (direction)
            {
                case DirectionForMissionBorder.down:
                    return hard_limit_down.transform.position;
                case DirectionForMissionBorder.up:
                    return hard_limit_up.transform.position;
                case DirectionForMissionBorder.right:
                    return hard_limit_right.transform.position;
                case DirectionForMissionBorder.left:
                    return hard_limit_left.transform.position;
            }
        }
        else
        {
            switch (direction)
            {
                case DirectionForMissionBorder.down:
                    return Vector3.Lerp(base_limit_zoom_max_down.transform.position, 
                                 base_limit_down.transform.position, 
                                 getLeprRatio());
                case DirectionForMissionBorder.up:
                    return Vector3.Lerp(base_limit_zoom_max_up.transform.position,
                                 base_limit_up.transform.position,
                                 getLeprRatio());
                case DirectionForMissionBorder.right:
                    return Vector3.Lerp(base_limit_zoom_max_right.transform.position,
                                 base_limit_right.transform.position,
                                 getLeprRatio());
                case DirectionForMissionBorder.left:
                    return Vector3.Lerp(base_limit_zoom_max_left.transform.position,
                                 base_limit_left.transform.position,
                                 getLeprRatio());
            }
        }
        return Vector3.zero;
    }

    private Vector3 getShift(DirectionForMissionBorder direction, Vector3 limit_pos)
    {
        // The limit keeps its projected coordinate along the edge and is moved one pixel past that
        // edge: for down, y becomes -1, and for right, x becomes pixelWidth + 1.
        Vector3 width_pos = mainCamera.WorldToScreenPoint(limit_pos);


        switch (direction)
        {
            case DirectionForMissionBorder.down:
                width_pos.y = -1;
                break;
            case DirectionForMissionBorder.up:
                width_pos.y = mainCamera.pixelHeight + 1;
                break;
            case DirectionForMissionBorder.left:
                width_pos.x = -1;
                break;
            case DirectionForMissionBorder.right:
                width_pos.x = mainCamera.pixelWidth + 1;
                break;
        }

        Vector3 plane_temp = limit_pos;
        Vector3 plane_temp2 = limit_pos;
        Vector3 plane_temp3 = limit_pos;

        plane_temp.x += plane_rule.x;
        plane_temp2.y += plane_rule.y;
        plane_temp3.z += plane_rule.z;

        Plane plane = new Plane(plane_temp, plane_temp2, plane_temp3);
        float enter = 0.0f;
        Vector3 getWidthVector = Vector3.zero;
        Ray ray = mainCamera.ScreenPointToRay(width_pos);
        if (plane.Raycast(ray, out enter))
        {
            getWidthVector = ray.GetPoint(enter);
        }

        // If Raycast fails, the hit stays Vector3.zero and the result is -limit_pos.
        return getWidthVector - limit_pos;
    }

    private bool isInScreen(Vector3 screen_pixel_pos, DirectionForMissionBorder direction)
    {
        switch (direction)
        {
            case DirectionForMissionBorder.up:
                return screen_pixel_pos.y <= mainCamera.pixelHeight;  
            case DirectionForMissionBorder.down:
                return screen_pixel_pos.y >= 0;
            case DirectionForMissionBorder.left:
                return screen_pixel_pos.x >= 0;
            case DirectionForMissionBorder.right:
                return screen_pixel_pos.x <= mainCamera.pixelWidth;
            default:
                return false;
        }
    }

    /// <summary>
    /// Pixels from the point to the given edge, positive while the point is inside it. With an
    /// 800-pixel-high view, a point projected at y 700 is 100 from the top.
    /// </summary>
    private float outOfBorderInPixels(Vector3 position, DirectionForMissionBorder direction)
    {
        switch (direction)
        {
            case DirectionForMissionBorder.up:
                return mainCamera.pixelHeight - mainCamera.WorldToScreenPoint(position).y;
            case DirectionForMissionBorder.down:
                return mainCamera.WorldToScreenPoint(position).y; // 0 bottom
            case DirectionForMissionBorder.left:
                return mainCamera.WorldToScreenPoint(position).x; // 0 left
            case DirectionForMissionBorder.right:
                return mainCamera.pixelWidth - mainCamera.WorldToScreenPoint(position).x; 
            default:
                return 0;
        }
    }

    /// <summary>
    /// The square root of a square is the absolute difference, so this divides the base's edge
    /// distance by the pixel gap between base and hard limit. Base 50 from the edge and hard 150
    /// gives 50 / 100 = 0.5.
    /// </summary>
    private float getPercentBetweenBaseAndHardLimit(float outOfBorderBasePixels, float outOfBorderHardPixels)
    {
        float hard_pixel_limit = Mathf.Sqrt(Mathf.Pow((outOfBorderHardPixels - outOfBorderBasePixels), 2));
        return (outOfBorderBasePixels / hard_pixel_limit);
    }

    private float getPercentBetweenBaseAndHardLimit(Vector3 pos_base_limit, Vector3 pos_hard_limit, DirectionForMissionBorder direction)
    {
        float outOfBorderBasePixels = outOfBorderInPixels(pos_base_limit, direction);
        float outOfBorderBaseHardPixels = outOfBorderInPixels(pos_hard_limit, direction);
        return getPercentBetweenBaseAndHardLimit(outOfBorderBasePixels, outOfBorderBaseHardPixels);
    }

    /// <summary>
    /// Lists, in the order up, down, left, right, the sides whose blended base limit projects on
    /// the inner side of that edge.
    /// </summary>
    public List<DirectionForMissionBorder> getOutOfBaseLimit()
    {
        float lepr_ratio = getLeprRatio();
        List<DirectionForMissionBorder> direction = new List<DirectionForMissionBorder>();
        if (isVector3InCameraDirection(Vector3.Lerp(base_limit_zoom_max_up.transform.position,
                                                    base_limit_up.transform.position,
                                                    lepr_ratio), 
                                       DirectionForMissionBorder.up))
        {
            direction.Add(DirectionForMissionBorder.up);
        }

        if (isVector3InCameraDirection(Vector3.Lerp(base_limit_zoom_max_down.transform.position,
                                                    base_limit_down.transform.position, 
                                                    lepr_ratio),
                                       DirectionForMissionBorder.down))
        {
            direction.Add(DirectionForMissionBorder.down);
        }

        if (isVector3InCameraDirection(Vector3.Lerp(base_limit_zoom_max_left.transform.position,
                                                    base_limit_left.transform.position,
                                                    lepr_ratio),
                                       DirectionForMissionBorder.left))
        {
            direction.Add(DirectionForMissionBorder.left);
        }

        if (isVector3InCameraDirection(Vector3.Lerp(base_limit_zoom_max_right.transform.position,
                                                    base_limit_right.transform.position,
                                                    lepr_ratio),
                                       DirectionForMissionBorder.right))
        {
            direction.Add(DirectionForMissionBorder.right);
        }
        return direction;
    }

    /// <summary>
    /// Returns four ratios from getPercentBetweenBaseAndHardLimit in the fixed order up, down,
    /// left, right, each using the blended base limit for the current field of view.
    /// </summary>
    public List<float> getOutOfBaseLimitPercent()
    {
        float lepr_ratio = getLeprRatio();
        Vector3 pos_base_limit = Vector3.zero;
        List<float> direction_percents = new List<float>();
        pos_base_limit = Vector3.Lerp(base_limit_zoom_max_up.transform.position,
                                              base_limit_up.transform.position,
                                              lepr_ratio);
        direction_percents.Add(getPercentBetweenBaseAndHardLimit(pos_base_limit,
                                               hard_limit_up.transform.position,
                                               DirectionForMissionBorder.up));

        pos_base_limit = Vector3.Lerp(base_limit_zoom_max_down.transform.position,
                                              base_limit_down.transform.position,
                                              lepr_ratio);
        direction_percents.Add(getPercentBetweenBaseAndHardLimit(pos_base_limit,
                                               hard_limit_down.transform.position,
                                               DirectionForMissionBorder.down));

        pos_base_limit = Vector3.Lerp(base_limit_zoom_max_left.transform.position,
                                              base_limit_left.transform.position,
                                              lepr_ratio);
        direction_percents.Add(getPercentBetweenBaseAndHardLimit(pos_base_limit,
                                               hard_limit_left.transform.position,
                                               DirectionForMissionBorder.left));

        pos_base_limit = Vector3.Lerp(base_limit_zoom_max_right.transform.position,
                                              base_limit_right.transform.position,
                                              lepr_ratio);
        direction_percents.Add(getPercentBetweenBaseAndHardLimit(pos_base_limit,
                                               hard_limit_right.transform.position,
                                               DirectionForMissionBorder.right));

        return direction_percents;

    }

    /// <summary>
    /// Maps field of view to a blend weight: 25 degrees gives 0, 40 gives 1 and 31 gives 0.4.
    /// Vector3.Lerp clamps the weight, so below 25 the zoom-max markers are used as they are, and
    /// above 40 the base markers are.
    /// </summary>
    private float getLeprRatio()
    {
        float lepr_ratio = mainCamera.fieldOfView;
        lepr_ratio -= 25;
        lepr_ratio /= 15;
        return lepr_ratio;
    }

    /// <summary>
    /// Checks only the left and right hard limits, in that order.
    /// </summary>
    public List<DirectionForMissionBorder> getOutHardLimit()
    {
        List<DirectionForMissionBorder> direction = new List<DirectionForMissionBorder>();
        if (isVector3InCameraDirection(hard_limit_left.transform.position,
                                       DirectionForMissionBorder.left))
        {
            direction.Add(DirectionForMissionBorder.left);
        }

        if (isVector3InCameraDirection(hard_limit_right.transform.position,
                                       DirectionForMissionBorder.right))
        {
            direction.Add(DirectionForMissionBorder.right);
        }

        return direction;
    }
}
