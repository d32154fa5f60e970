using UnityEngine;
using System;

[Serializable]
public class rotatemodel2 : MonoBehaviour
{
	public System.Object temp;

	void Update ()
	{
		temp = Time.deltaTime;
		// Turns 62 degrees per second about both X and Y.
		transform.Rotate(62*(float)temp, 62*(float)temp, 0);
	}
}
