/*
 * Whenever anything enters this object's trigger, it asks the door locker object's script to lock
 * door doornum with the value cbe.
 */
using UnityEngine;
using System;

[Serializable]
public class CallDoorLock : MonoBehaviour
{
	public int doornum;
	public int cbe;
	public GameObject dls;
	
	void OnTriggerEnter()
	{
		(dls.GetComponent("doorlockerscript") as doorlockerscript).lockdoor(doornum,cbe);
	}
	
	void Awake()
	{
		dls = GameObject.Find("door locker");
	}
}
