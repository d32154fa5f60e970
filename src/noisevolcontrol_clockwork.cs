/*
 * Each frame sets this object's audio volume directly from the player's FPSWalker_Clockwork
 * absvel, which AudioSource holds within 0 to 1.
 */
using UnityEngine;
using System;

[Serializable]
public class noisevolcontrol_clockwork : MonoBehaviour
{
	public GameObject whitenoise;
	
	public void Start()
	{
		whitenoise = GameObject.Find("First Person Controller");
	}
	
	public void Update()
	{
		(GetComponent(typeof(AudioSource)) as AudioSource).volume = ((FPSWalker_Clockwork)whitenoise.GetComponent(typeof (FPSWalker_Clockwork))).absvel;
	}
}
