/*
 * Spins the object about its Y axis at 30 degrees per second.
 */
using UnityEngine;
using System;

[Serializable]
public class rotatemodel : MonoBehaviour
{
	void Update ()
	{
		transform.Rotate(0, 30*Time.deltaTime, 0);
	}
}
