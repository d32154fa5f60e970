/*
 * Holds one room's settings: name, light level, back and front RGB colours, a jumpenter flag and
 * six Vector4 entries in pos. A new room is named blank, with a black back colour and white front
 * colour. init sets the name and light level, then the back colour through setback, then the front
 * colour through setfront.
 */
using System;
using UnityEngine;

[Serializable]
public class roomclass {
	public UnityScript.Lang.Array pos;
	public string name;
	public int lightlevel;
	public int back_red;
	public int back_green;
	public int back_blue;
	public int front_red;
	public int front_green;
	public int front_blue;
	public bool jumpenter;
	
	public roomclass() {
		pos = new UnityScript.Lang.Array();
		name = "blank";
		lightlevel = 0;
		jumpenter = false;
		back_red = 0;
		back_green = 0;
		back_blue = 0;
		front_red = 255;
		front_green = 255;
		front_blue = 255;
		for (int i = 0; i < 6; i++)
			pos.Push(new Vector4(0,0,0,0));
	}
	
	public void init(string n, int l, int r1, int g1, int b1, int r2, int g2, int b2) {
		name = n;
		lightlevel = l;
		setback(r1, g1, b1);
		setfront(r2, g2, b2);
	}
	
	public void setfront(int r, int g, int b) {
		front_red = r;
		front_green = g;
		front_blue = b;
	}
	public void setback(int r, int g, int b) {
		back_red = r;
		back_green = g;
		back_blue = b;
	}
}
