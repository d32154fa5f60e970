/*
 * Tumbles the object about X and Y at 62 degrees per second each.
 */
using UnityEngine;
using System;

[Serializable]
public class rotatemodel2 : MonoBehaviour
{
	void Update ()
	{
		transform.Rotate(62*Time.deltaTime, 62*Time.deltaTime, 0);
	}
}
