/*
 * Rotates this object from mouse movement every frame by adding yaw and/or pitch scaled by
 * per-axis sensitivity and the shared gamelogic.globalsensitivity, clamping the totals and
 * applying them on top of the local rotation saved in Start. The axes field picks both axes, yaw
 * only or pitch only. Start must run before Update so that originalRotation holds the starting
 * pose.
 */
using System;
using UnityEngine;


[Serializable]
[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour
{
    
    
    public RotationAxes axes = RotationAxes.MouseXAndY;
    
    public float sensitivityX = 15;
    
    public float sensitivityY = 15;
    
    public float minimumX = -360;
    
    public float maximumX = 360;
    
    public float minimumY = -60;
    
    public float maximumY = 60;
    
    /// <summary>
    /// Running totals in degrees, kept between frames so that each frame adds only that frame's
    /// mouse movement.
    /// </summary>
    public float rotationX = 0;
    
    public float rotationY = 0;
    
    private Quaternion originalRotation;
    
    public void Update()
    {
        if (this.axes == RotationAxes.MouseXAndY)
        {
            this.rotationX += Input.GetAxis("Mouse X") * this.sensitivityX * gamelogic.globalsensitivity;
            this.rotationY += Input.GetAxis("Mouse Y") * this.sensitivityY * gamelogic.globalsensitivity;
            this.rotationX = MouseLook.ClampAngle(this.rotationX, this.minimumX, this.maximumX);
            this.rotationY = MouseLook.ClampAngle(this.rotationY, this.minimumY, this.maximumY);
            var xQuaternion = Quaternion.AngleAxis(this.rotationX, Vector3.up);
            var yQuaternion = Quaternion.AngleAxis(this.rotationY, Vector3.left);
            // Multiplying yaw before pitch makes pitch turn about the already-yawed left axis, so
            // looking up or down does not roll the view.
            this.transform.localRotation = originalRotation * xQuaternion * yQuaternion;
        }
        else
        {
            if (this.axes == RotationAxes.MouseX)
            {
                this.rotationX += Input.GetAxis("Mouse X") * this.sensitivityX * gamelogic.globalsensitivity;
                this.rotationX = MouseLook.ClampAngle(this.rotationX, this.minimumX, this.maximumX);
                var xQuaternion = Quaternion.AngleAxis(this.rotationX, Vector3.up);
                this.transform.localRotation = originalRotation * xQuaternion;
            }
            else
            {
                // Any axes value other than the two above takes this pitch-only path.
                this.rotationY += Input.GetAxis("Mouse Y") * this.sensitivityY * gamelogic.globalsensitivity;
                this.rotationY = MouseLook.ClampAngle(this.rotationY, this.minimumY, this.maximumY);
                var yQuaternion = Quaternion.AngleAxis(this.rotationY, Vector3.left);
                this.transform.localRotation = originalRotation * yQuaternion;
            }
        }
    }
    
    public void Start()
    {
        if (rigidbody)
        {
            // With rotation frozen, physics cannot turn the body against the rotation set by the
            // mouse.
            rigidbody.freezeRotation = true;
        }
        this.originalRotation = this.transform.localRotation;
    }
    
    /// <summary>
    /// Wraps the angle by at most one turn, then clamps it. For example, 370 becomes 10 and stays
    /// 10 within -360..360, while a pitch of 75 clamps to the default maximum of 60.
    /// </summary>
    public static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360)
        {
            angle += 360;
        }
        if (angle > 360)
        {
            angle -= 360;
        }
        return Mathf.Clamp(angle, min, max);
    }
}
