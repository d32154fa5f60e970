using UnityEngine;
using System;

[Serializable]
public class rotatemodel : MonoBehaviour
{
	public System.Object temp;

	void Update ()
	{
		temp = Time.deltaTime;
		// Turns 30 degrees per second about Y, independent of frame rate.
		transform.Rotate(0, 30*(float)temp, 0);
	}
}
