/*
 * Marks this object at Awake to survive scene loads.
 */
using UnityEngine;
using System;

[Serializable]
public class makestatic : MonoBehaviour
{
	void Awake()
	{
		GameObject.DontDestroyOnLoad(this);
	}
}
