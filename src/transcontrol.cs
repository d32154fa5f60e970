/*
 * Fades the background of the camera on the object named "acamera" from black toward full red.
 */
using System;
using UnityEngine;

[Serializable]
public class transcontrol : MonoBehaviour
{
    public GameObject transitioncameraobj;

    public Camera transitioncamera;

    public float cameratimer = 0f;

    public float rcam = 0f;

    public void Start()
    {
        transitioncameraobj = GameObject.Find("acamera");
        transitioncamera = (Camera) transitioncameraobj.GetComponent(typeof(Camera));
    }

    public void Update()
    {
        cameratimer = cameratimer + Time.deltaTime;
        // Red rises by 20 of its 255 steps per second, so it reaches full after 12.75 seconds and
        // the cap then holds it there.
        rcam = cameratimer * 20;
        if (!(rcam < 255)) rcam = 255;
        transitioncamera.backgroundColor = new Color(rcam / 255, 0, 0, 1);
    }
}
