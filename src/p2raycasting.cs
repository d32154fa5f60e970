/*
 * Casts a ray along this object's forward direction each physics step. When the ray strikes a
 * collider whose name begins with "level", it records which cube face was hit and the level number
 * parsed from the name. attached shows whether the last step hit such a collider, while face and
 * level keep their old values after a miss. The gizmo draws the hit surface's normal, or the
 * forward ray when nothing was hit.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class p2raycasting : MonoBehaviour
{
    /// <summary>
    /// Face codes that cubeface writes to face.
    /// </summary>
    private int NORTH = 0;

    private int SOUTH = 1;

    private int WEST = 2;

    private int EAST = 3;

    private int UP = 4;

    private int DOWN = 5;

    private RaycastHit hit;

    private Vector3 drawfrom = Vector3.zero;

    private Vector3 drawto = Vector3.zero;

    private bool drawline = false;

    public bool attached = false;

    public int face = 0;

    public int level = 0;

    public void OnDrawGizmos()
    {
        if (drawline)
        {
            Gizmos.DrawLine(drawfrom + new Vector3(0, 0.01f, 0), drawto);
        }
        else
        {
            Gizmos.color = Color.red;
            Gizmos.DrawLine(transform.position + new Vector3(0, 0.01f, 0), transform.forward * 10 + transform.position);
        }
    }

    /// <summary>
    /// Checks x, then y, then z against ±0.5, so the first axis past the threshold wins: (0.6, 0.7,
    /// 0) gives EAST. A unit normal always has a component of magnitude at least about 0.577, so
    /// some face is always set.
    /// </summary>
    public void cubeface(Vector3 v)
    {
        if (v.x > 0.5)
        {
            face = EAST;
        }
        else if (v.x < -0.5)
        {
            face = WEST;
        }
        else if (v.y > 0.5)
        {
            face = UP;
        }
        else if (v.y < -0.5)
        {
            face = DOWN;
        }
        else if (v.z > 0.5)
        {
            face = NORTH;
        }
        else if (v.z < -0.5)
        {
            face = SOUTH;
        }
    }

    public void FixedUpdate()
    {
        drawline = false;
        attached = false;
        if (Physics.Raycast(transform.position, transform.forward, out hit, float.PositiveInfinity))
        {
            // Matches colliders named "level" and a number from index 6; the length check keeps
            // Substring from throwing on shorter names.
            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", RuntimeServices.GetProperty(RuntimeServices.GetProperty(RuntimeServices.GetProperty(hit.collider, "transform"), "name"), "length"), 7)) && RuntimeServices.EqualityOperator(RuntimeServices.Invoke(RuntimeServices.GetProperty(RuntimeServices.GetProperty(hit.collider, "transform"), "name"), "Substring", new object[] { 0, 5 }), "level"))
            {
                drawfrom = transform.position;
                drawto = hit.point;
                drawline = true;
                attached = true;
                drawfrom = hit.point;
                drawto = hit.point + hit.normal * 10;
                cubeface(hit.normal);
                // For a collider named "level_3", Substring(6) is "3" and level becomes 3.
                level = RuntimeServices.UnboxInt32(UnityRuntimeServices.Invoke(typeof(UnityBuiltins), "parseInt", new object[] { RuntimeServices.Invoke(RuntimeServices.GetProperty(RuntimeServices.GetProperty(hit.collider, "transform"), "name"), "Substring", new object[] { 6 }) }, typeof(MonoBehaviour)));
            }
        }
    }
}
