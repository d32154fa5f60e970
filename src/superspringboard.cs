/*
 * Works like the plain springboard pad but calls supersuperjump on the player's
 * FPSWalker_PlayerTwo component. Any entry during the 60-step cooldown is ignored.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class superspringboard : MonoBehaviour
{
    public GameObject playerobj;

    public int springtimer;

    public void OnTriggerEnter()
    {
        if (!(springtimer > 0))
        {
            springtimer = 60;
            UnityRuntimeServices.Invoke(playerobj.GetComponent("FPSWalker_PlayerTwo"), "supersuperjump", new object[] {  }, typeof(MonoBehaviour));
            audio.Play();
        }
    }

    public void Awake()
    {
        playerobj = GameObject.Find("First Person Controller");
        springtimer = 0;
    }

    public void FixedUpdate()
    {
        if (springtimer > 0) springtimer -= 1;
    }
}
