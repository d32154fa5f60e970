/*
 * A trigger pad that calls superjump on the player's FPSWalker_PlayerTwo component and plays its
 * sound. It then ignores further entries until springtimer counts its 60 physics steps down to
 * zero.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class springboard : MonoBehaviour
{
    public GameObject playerobj;

    public int springtimer;

    public void OnTriggerEnter()
    {
        if (!(springtimer > 0))
        {
            springtimer = 60;
            UnityRuntimeServices.Invoke(playerobj.GetComponent("FPSWalker_PlayerTwo"), "superjump", new object[] {  }, typeof(MonoBehaviour));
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
