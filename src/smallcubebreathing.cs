/*
 * Each physics step sets a uniform scale between 1 and 1.5 from a sine of twice elapsed time, a
 * cycle of about 3.1 seconds.
 */
using UnityEngine;
using System;

[Serializable]
public class smallcubebreathing : MonoBehaviour
{
	public float timer = 0F;
	public float cubescale = 0F;
	
	void FixedUpdate()
	{
		timer += Time.deltaTime;
		
		cubescale = 1.25F+Mathf.Sin(timer*2)*.25F;
		
		transform.localScale = new Vector3(cubescale, cubescale, cubescale);
	}
}
