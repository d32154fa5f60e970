/*
 * When any collider enters this trigger, it passes 4 to gamelogic's usedoor, calls knockoutplayer
 * on the light, removes the camera's MouseLook, then destroys this door.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class DoorUp : MonoBehaviour
{
    public void OnTriggerEnter()
    {
        UnityRuntimeServices.Invoke(GameObject.Find("Logic").GetComponent("gamelogic"), "usedoor", new object[] { 4 }, typeof(MonoBehaviour));
        UnityRuntimeServices.Invoke(GameObject.Find("Point light").GetComponent("lightbreathing_normal"), "knockoutplayer", new object[0], typeof(MonoBehaviour));
        Destroy(GameObject.Find("Main Camera").GetComponent("MouseLook"));
        // Destroying the door last means this trigger can fire only once.
        Destroy(this.gameObject);
    }
}
