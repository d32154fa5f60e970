/*
 * Holds triggeractive true while this trigger overlaps a collider tagged AirLevelWalls, and clears
 * it when one leaves.
 */
using UnityEngine;
using System;

[Serializable]
public class aircollider : MonoBehaviour
{
	public bool triggeractive = false;
	
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "AirLevelWalls")
			triggeractive = true;
	}
	
	void OnTriggerExit(Collider other)
	{
		if (other.tag == "AirLevelWalls")
			triggeractive = false;
	}	
}
