/*
 * Flies the main camera along a smooth path through recorded key poses. nodes_point, nodes_angl
 * and point_time are parallel lists. Each node's position and Euler angles, paired with its time,
 * feed six natural cubic splines, one per axis. Once start is set, LateUpdate samples the splines
 * over time seconds; startTween sets start after placing the camera at the first pose. init must
 * run before addNodes, setCamera or a tween, since it fetches the camera and builds the splines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class CameraTweenerUI : MonoBehaviour
{
    /// <summary>
    /// Length of the tween in seconds; the whole spline range is stretched over it.
    /// </summary>
    public float time;
    float time_left = 0;
    Camera main_camera;
    bool is_process = false;

    public bool start;

    /// <summary>
    /// Index of the node setCamera jumps to; a negative value makes setCamera do nothing.
    /// </summary>
    public int nodes_camera;

    public Vector3 rotation_angl = Vector3.zero;

    public Vector3 camera_pos = Vector3.zero;

    public List<Vector3> move_point = new List<Vector3>();

    public List<Vector3> nodes_point = new List<Vector3>();
    public List<Vector3> nodes_angl = new List<Vector3>();
    public List<TrajectoryPoint> trajectory_point = new List<TrajectoryPoint>();

    private CubicSpline splain_x = new CubicSpline();
    private CubicSpline splain_y = new CubicSpline();
    private CubicSpline splain_z = new CubicSpline();

    private CubicSpline splain_angl_x = new CubicSpline();
    private CubicSpline splain_angl_y = new CubicSpline();
    private CubicSpline splain_angl_z = new CubicSpline();

    public List<float> point_time = new List<float>(); 
    
    void Awake()
    {
        // Expects nodes_angl to have at least as many entries as nodes_point; every point gets
        // time 0.
        for (int i = 0; i < nodes_point.Count; i++)
        {
            trajectory_point.Add(new TrajectoryPoint(nodes_point[i], nodes_angl[i], 0));
        }
    }

    public void addNodes()
    {
        nodes_point.Add(main_camera.transform.position);
        nodes_angl.Add(main_camera.transform.localEulerAngles);
    }

    public void init()
    {
        main_camera = Managers.mainCamera();
        buildSplayn();
    }
    private void buildSplayn()
    {
        List<Vector2> arr_x = new List<Vector2>();
        List<Vector2> arr_y = new List<Vector2>();
        List<Vector2> arr_z = new List<Vector2>();
        List<Vector2> arr_angl_x = new List<Vector2>();
        List<Vector2> arr_angl_y = new List<Vector2>();
        List<Vector2> arr_angl_z = new List<Vector2>();

        // point_time supplies each node's spline parameter and is indexed in step with
        // nodes_point, so it needs increasing values for at least as many nodes.
        for (int i = 0; i < nodes_point.Count; i++)
        {
            arr_x.Add(new Vector2(point_time[i], nodes_point[i].x));
            arr_y.Add(new Vector2(point_time[i], nodes_point[i].y));
            arr_z.Add(new Vector2(point_time[i], nodes_point[i].z));

            // Angles are unwrapped against the previous node so the spline turns the short way.
            // For example, 350 then 10 becomes 350 then 370 (DeltaAngle gives +20), not a
            // 340-degree swing back.
            arr_angl_x.Add(new Vector2(point_time[i], i == 0 ? nodes_angl[i].x : arr_angl_x[i - 1].y + Mathf.DeltaAngle(arr_angl_x[i - 1].y, nodes_angl[i].x)));
            arr_angl_y.Add(new Vector2(point_time[i], i == 0 ? nodes_angl[i].y : arr_angl_y[i - 1].y + Mathf.DeltaAngle(arr_angl_y[i - 1].y, nodes_angl[i].y)));
            arr_angl_z.Add(new Vector2(point_time[i], i == 0 ? nodes_angl[i].z : arr_angl_z[i - 1].y + Mathf.DeltaAngle(arr_angl_z[i - 1].y, nodes_angl[i].z)));
        }

        splain_x.BuildSpline(arr_x);
        splain_y.BuildSpline(arr_y);
        splain_z.BuildSpline(arr_z);

        splain_angl_x.BuildSpline(arr_angl_x);
        splain_angl_y.BuildSpline(arr_angl_y);
        splain_angl_z.BuildSpline(arr_angl_z);
    }

    private Vector3 getPos(float length)
    {
        return new Vector3(splain_x.Interpolate(length),
                           splain_y.Interpolate(length),
                           splain_z.Interpolate(length));
    }

    private Vector3 getAngl(float length)
    {
        return new Vector3(splain_angl_x.Interpolate(length),
                           splain_angl_y.Interpolate(length),
                           splain_angl_z.Interpolate(length));
    }

    public void setCamera()
    {
        if (nodes_camera < 0)
        {
            return;
        }

        main_camera.transform.position = nodes_point[nodes_camera];
        main_camera.transform.localEulerAngles = nodes_angl[nodes_camera];
    }

    void LateUpdate()
    {
        // Setting start, here or in the inspector, begins playback on the next LateUpdate;
        // is_process then keeps it running.
        if (start)
        {
            is_process = true;
            start = false;   
        }
        
        if (is_process)
        {
            time_left += Time.deltaTime;
            
            // value runs from 0 to just past 1 and is scaled to the last node's time. With time 2
            // and a last point_time of 10, 0.5 seconds in samples the splines at 2.5.
            float value = time_left / time;
            
            main_camera.transform.position = getPos(value * (point_time[point_time.Count - 1]));
            main_camera.transform.localEulerAngles = getAngl(value * (point_time[point_time.Count - 1]));
            
            // The frame that ends the tween has already sampled slightly past the last node, where
            // the splines extend the final segment's cubic.
            if (time_left > time)
            {
                is_process = false;
                time_left = 0;
                StartCoroutine(finishTween());
            }
        }
    }

    private IEnumerator finishTween()
    {
        yield return new WaitForSeconds(0.9f);
    }

    public void startTween()
    {
        StartCoroutine(startTweenCorutin());
    }

    private IEnumerator startTweenCorutin()
    {
        // Switches to perspective and holds the first pose for 0.5 seconds before LateUpdate takes
        // over.
        main_camera.orthographic = false;

        main_camera.transform.position = getPos(0);
        main_camera.transform.localEulerAngles = getAngl(0);
        yield return new WaitForSeconds(0.5f);
        start = true;
    }
}

/// <summary>
/// A position and angle with a time; Awake fills trajectory_point with these, all at time 0.
/// </summary>
public struct TrajectoryPoint
{ 
    public Vector3 position;
    public Vector3 angle;
    public float time;

    public TrajectoryPoint(Vector3 position, Vector3 angle, float time)
    {
        this.position = position;
        this.angle = angle;
        this.time = time;
    }
}

/// <summary>
/// Natural cubic spline over (x, y) nodes. Node i stores the cubic for the segment ending at it,
/// written around x_i as a + b·dx + c/2·dx² + d/6·dx³ with dx = x - x_i. Here a is y_i, b the slope
/// and c the second derivative at x_i.
/// </summary>
public class CubicSpline
{
    private struct SplineTuple
    {
        public double a, b, c, d, x;
    }
    private SplineTuple[] splines;
    public CubicSpline()
    {
    }
    /// <summary>
    /// Needs at least two nodes with strictly increasing x, since each gap h between neighbours is
    /// a divisor. Second derivatives are zero at both ends; the inner ones come from a tridiagonal
    /// system solved by a forward sweep (alpha, beta) and back substitution.
    /// </summary>
    public void BuildSpline(List<Vector2> nodes)
    {
        int n = nodes.Count;
        double[] xa = new double[n];
        double[] ya = new double[n];
        splines = new SplineTuple[nodes.Count];
        for (int i = 0; i < n; ++i)
        {
            splines[i].x = nodes[i].x;
            splines[i].a = nodes[i].y;
            xa[i] = nodes[i].x;
            ya[i] = nodes[i].y;
        }
        splines[0].c = splines[n - 1].c = 0.0;
        double[] alpha = new double[n - 1];
        double[] beta = new double[n - 1];
        alpha[0] = beta[0] = 0.0;
        for (int i = 1; i < n - 1; ++i)
        {
            double hi = xa[i] - xa[i - 1];
            double hi1 = xa[i + 1] - xa[i];
            double A = hi;
            double B = 2 * (hi + hi1);
            double C = hi1;
            double D = 6 * ((ya[i + 1] - ya[i]) / hi1 - (ya[i] - ya[i - 1]) / hi);
            double z = (A * alpha[i - 1] + B);
            alpha[i] = -C / z;
            beta[i] = (D - A * beta[i - 1]) / z;
        }
        for (int i = n - 2; i > 0; --i)
        {
            splines[i].c = alpha[i] * splines[i + 1].c + beta[i];
        }
        // From the second derivatives, d is their change per unit x across the segment, and b is
        // the slope at x_i.
        for (int i = n - 1; i > 0; --i)
        {
            double hi = xa[i] - xa[i - 1];
            splines[i].d = (splines[i].c - splines[i - 1].c) / hi;
            splines[i].b = hi * (2.0 * splines[i].c + splines[i - 1].c) / 6.0 + (ya[i] - ya[i - 1]) / hi;
        }
    }
    public float Interpolate(double x)
    {
        // Returns NaN until BuildSpline has run.
        if (null == splines)
        {
            return float.NaN;
        }
        int n = splines.Length;
        SplineTuple s;
        // Below the first node the result is held at the first y, because that tuple's b, c and d
        // stay 0. Above the last node, the last segment's cubic is extrapolated.
        if (x <= splines[0].x)
        {
            s = splines[0];
        }
        else if (x >= splines[n - 1].x) {
            s = splines[n - 1];
        } else {
            // Binary search for the smallest j with x <= x_j. For nodes at 0, 1, 2 and x = 1.5, k
            // = 1 moves i to 1, so the segment at node 2 is used with dx = -0.5.
            int i = 0, j = n - 1;
            while (i + 1 < j)
            {
                int k = i + (j - i) / 2;
                if (x <= splines[k].x)
                {
                    j = k;
                }
                else {
                    i = k;
                }
            }
            s = splines[j];
        }
        double dx = x - s.x;
        return (float)(s.a + (s.b + (s.c / 2.0 + s.d * dx / 6.0) * dx) * dx);
    }
}
