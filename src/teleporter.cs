/*
 * Calls teleport on the player's FPSWalker_PlayerTwo component each time any collider enters this
 * trigger, with no cooldown.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class teleporter : MonoBehaviour
{
    public void OnTriggerEnter()
    {
        UnityRuntimeServices.Invoke(GameObject.Find("First Person Controller").GetComponent("FPSWalker_PlayerTwo"), "teleport", new object[] {  }, typeof(MonoBehaviour));
    }
}
