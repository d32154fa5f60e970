/*
 * Registers an empty per-frame hook, so the component has no runtime effect.
 */
using UnityEngine;
using System;

[Serializable]
public class InteriorRotator : MonoBehaviour
{
	public void Update()
	{
	}
}
