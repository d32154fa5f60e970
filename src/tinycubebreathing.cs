/*
 * Each physics step sets a uniform scale between 0.15 and 0.65 from a sine of twice elapsed time,
 * a cycle of about 3.1 seconds.
 */
using UnityEngine;
using System;

[Serializable]
public class tinycubebreathing : MonoBehaviour
{
	public float timer = 0F;
	public float cubescale = 0F;
	
	void FixedUpdate()
	{
		timer += Time.deltaTime;
		
		cubescale = .4F+Mathf.Sin(timer*2)*.25F;
		
		transform.localScale = new Vector3(cubescale, cubescale, cubescale);
	}
}
