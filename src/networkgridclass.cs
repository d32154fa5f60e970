/*
 * Holds a grid of 30 rooms, each with six door slots in the setdoors order n, s, w, e, u, d. doors
 * holds the index of the linked room, with -1 for none, and doorsdir holds the slot that the link
 * uses on the other side.
 */
using System;
using UnityEngine;

[Serializable]
public class networkroomclass {
	public UnityScript.Lang.Array doors;
	public UnityScript.Lang.Array doorsdir;
	
	public networkroomclass() {
		doors = new UnityScript.Lang.Array();
		doorsdir = new UnityScript.Lang.Array();
		for (int i = 0; i < 6; i++) {
			doors.push(-1);
			doorsdir.push(0);
		}
	}
	
	public void setdoors(int n,int s, int w, int e, int u, int d) {
		doors[0] = n-1; //offset by 1 so that it will make sense with server
		doors[1] = s-1;
		doors[2] = w-1;
		doors[3] = e-1;
		doors[4] = u-1;
		doors[5] = d-1;
	}
	
	public void reset() {
		for (int i = 0; i < 6; i++) {
			// Only linked slots are overwritten with 12; empty -1 slots stay empty.
			if ((int)doors[i] > -1)
				doors[i] = 12;
		}
	}
}

[Serializable]
public class networkgridclass {
	public UnityScript.Lang.Array networkroom;
	
	public networkgridclass() {
		networkroom = new UnityScript.Lang.Array();
		for (int i = 0; i < 30; i++)
			networkroom.push(new networkroomclass());
	}
	
	public void clear() {
		for (int i = 0; i < 30; i++)
			((networkroomclass)networkroom[i]).reset();
	}
	
	/// <summary>
	/// Writes both ends of a link. For example, setdoor(2,3,7,2) points room 2's east slot at room
	/// 7, and room 7's west slot back at room 2.
	/// </summary>
	public void setdoor(int d1, int dir1, int d2, int dir2) {
		((networkroomclass)networkroom[d1]).doors[dir1] = d2;
		((networkroomclass)networkroom[d1]).doorsdir[dir1] = dir2;
		((networkroomclass)networkroom[d2]).doors[dir2] = d1;
		((networkroomclass)networkroom[d2]).doorsdir[dir2] = dir1;
	}
}
