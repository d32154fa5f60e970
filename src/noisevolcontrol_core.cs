/*
 * Each frame copies the player's FPSWalker_Core staticvol into this object's audio volume. When it
 * reaches 1, the code calls usedoor(6), deactivates the player through the point light's
 * knockoutplayer and removes the camera's MouseLook. It then destroys its own object, so this
 * sequence runs once.
 */
using UnityEngine;
using System;

[Serializable]
public class noisevolcontrol_core : MonoBehaviour
{
	public GameObject whitenoise;
	
	public void Start()
	{
		whitenoise = GameObject.Find("First Person Controller");
	}
	
	public void Update()
	{
		(GetComponent(typeof(AudioSource)) as AudioSource).volume = ((FPSWalker_Core)whitenoise.GetComponent(typeof (FPSWalker_Core))).staticvol;
		if ((GetComponent(typeof(AudioSource)) as AudioSource).volume >= 1)
		{
			((gamelogic)GameObject.Find("Logic").GetComponent("gamelogic")).usedoor(6);
			((lightbreathing_normal)GameObject.Find("Point light").GetComponent("lightbreathing_normal")).knockoutplayer();
			UnityEngine.Object.Destroy(GameObject.Find("Main Camera").GetComponent("MouseLook"));
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
