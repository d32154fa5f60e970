/*
 * Only accumulates elapsed physics time in timer, and cubescale is never changed.
 */
using UnityEngine;
using System;

[Serializable]
public class resetcube : MonoBehaviour
{
	public float timer = 0F;
	public float cubescale = 0F;
	
	void FixedUpdate()
	{
		timer += Time.deltaTime;
	}
}
