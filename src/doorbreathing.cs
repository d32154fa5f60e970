/*
 * Each physics step sets a uniform scale between 5 and 6 from a sine of half the elapsed time, a
 * cycle of about 12.6 seconds.
 */
using UnityEngine;
using System;

[Serializable]
public class doorbreathing : MonoBehaviour
{
	public float timer = 0F;
	public float cubescale = 0F;
	
	void FixedUpdate()
	{
		timer += Time.deltaTime;

		cubescale = 5.5F+Mathf.Sin(timer/2)*.5F;

		transform.localScale = new Vector3(cubescale, cubescale, cubescale);
	}
}
