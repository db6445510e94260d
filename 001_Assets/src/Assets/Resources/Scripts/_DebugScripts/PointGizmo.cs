/*
 * Draws a green sphere gizmo of radius 2.5 at the object's position.
 */
using UnityEngine;

public class PointGizmo: MonoBehaviour {
    void OnDrawGizmos() {
        Gizmos.color = Color.green;
        Gizmos.DrawSphere(transform.position, 2.5f);
    }
}
