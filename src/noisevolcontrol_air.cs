/*
 * Each frame raises this object's audio volume by 0.02 while the player's FPSWalker_Air reports
 * flying above 0, up to 1. Otherwise it lowers the volume to a floor of 0.4, so a full swing
 * between 0.4 and 1 takes 30 frames.
 */
using UnityEngine;
using System;

[Serializable]
public class noisevolcontrol_air : MonoBehaviour
{
	public GameObject whitenoise;
	
	public void Start()
	{
		whitenoise = GameObject.Find("First Person Controller");
	}
	
	public void Update()
	{
		if (((FPSWalker_Air)whitenoise.GetComponent(typeof(FPSWalker_Air))).flying > 0)
		{
			(GetComponent(typeof(AudioSource)) as AudioSource).volume += 0.02f;
			if ((GetComponent(typeof(AudioSource)) as AudioSource).volume > 1)
				(GetComponent(typeof(AudioSource)) as AudioSource).volume = 1;
		}
		else
		{
			(GetComponent(typeof(AudioSource)) as AudioSource).volume -= 0.02f;
			if ((GetComponent(typeof(AudioSource)) as AudioSource).volume < 0.4f)
				(GetComponent(typeof(AudioSource)) as AudioSource).volume = 0.4f;
		}
	}
}
