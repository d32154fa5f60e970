/*
 * Each frame sets this object's audio volume directly from the player's FPSWalker_PlayerTwo
 * absvel, which AudioSource holds within 0 to 1.
 */
using UnityEngine;
using System;

[Serializable]
public class noisevolcontrol_p2 : MonoBehaviour
{
	public GameObject whitenoise;
	
	public void Start()
	{
		whitenoise = GameObject.Find("First Person Controller");
	}

	public void Update()
	{
		(GetComponent(typeof(AudioSource)) as AudioSource).volume = ((FPSWalker_PlayerTwo)whitenoise.GetComponent(typeof (FPSWalker_PlayerTwo))).absvel;
	}
}
