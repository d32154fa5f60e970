/*
 * Keeps the object's height inside a 150-unit band by shifting it 150 up at -75 or below and 150
 * down above 75. For example, a height of -80 becomes 70.
 */
using UnityEngine;
using System;

[Serializable]
public class wraparound : MonoBehaviour
{
	void FixedUpdate()
	{
		if (transform.position.y <= -75)
		{
			Vector3 position = transform.position;
			position.y = transform.position.y + 150;
			transform.position = position;
		}
		if (transform.position.y > 75)
		{
			Vector3 position = transform.position;
			position.y = transform.position.y - 150;
			transform.position = position;
		}
	}
}
