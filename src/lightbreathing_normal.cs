/*
 * Drives a point light's range as a breathing glow and places the player at scene start. Awake
 * removes the Transition Camera, takes the light level from gamelogic, zeroes the range and moves
 * the First Person Controller to gamelogic's stored position and facing. Each physics step,
 * lightmode picks a target: 0 follows a sine around a level-dependent range, 1 fades to dark, and
 * values above 1 count down a flash toward range 500.
 */
using UnityEngine;
using System;

[Serializable]
public class lightbreathing_normal : MonoBehaviour
{
	public GameObject gamelogic;
	public GameObject playerposition;
	public float currentlight = 0F;
	public int lightlevel;
	public float timer = 0F;
	public int lightmode = 0;

	public void setplayerposition(double x, double y, double z, int dir)
	{
		playerposition.active = false;
		playerposition.transform.position = new Vector3((float)x, (float)y, (float)z);
		// dir is applied as a yaw in degrees about the vertical axis.
		playerposition.transform.eulerAngles = new Vector3(0, dir, 0);
		playerposition.active = true;
	}
		
	public void knockoutplayer()
	{
		playerposition.active = false;
	}

	void Awake()
	{
		UnityEngine.Object.Destroy(GameObject.Find("Transition Camera"));
		// Level 2, a range of about 120 to 180, applies when no Logic object exists.
		lightlevel = 2;
		gamelogic = GameObject.Find("Logic");
		if (gamelogic != null)
		{
			(gamelogic.GetComponent("gamelogic") as gamelogic).initlightcontrol();
			lightlevel = (gamelogic.GetComponent("gamelogic") as gamelogic).currentlight;
		}
		
		(GetComponent(typeof(Light)) as Light).range = 0;
		currentlight = 0;
		lightmode = 0;
	
		if (gamelogic != null)
		{
			playerposition = GameObject.Find("First Person Controller");
			this.setplayerposition(((gamelogic)gamelogic.GetComponent("gamelogic")).xpos,((gamelogic)gamelogic.GetComponent("gamelogic")).ypos,((gamelogic)gamelogic.GetComponent("gamelogic")).zpos,((gamelogic)gamelogic.GetComponent("gamelogic")).roomdir);
		}
	}
	
	public void setlight(double t)
	{
		currentlight = (GetComponent(typeof(Light)) as Light).range;
		// During a flash the range jumps by 500 per step, so from 0 it reaches a target of 500 in
		// one step.
		if ((lightmode > 1) && (currentlight < t))
		{	
			currentlight += 500;
			if (currentlight > t)
				currentlight = (float)t;
		}
		
		// Ordinary changes rise 5 but fall 50 per step, and each step clamps at t. Brightening
		// from 0 to 150 takes 30 steps, while dimming from 150 to 0 takes 3.
		if (currentlight < t)
		{	
			currentlight += 5;
			if (currentlight > t)
				currentlight = (float)t;
		}
		else if (currentlight > t)
		{	
			currentlight -= 50;
			if (currentlight < t)
				currentlight = (float)t;
		}
		
		(GetComponent(typeof(Light)) as Light).range = currentlight;
	}
	
	public double currentlightlevel()
	{
		double lightrange = 30.0;
		switch (lightlevel)
		{
			case 0:
				lightrange = 50.0+Mathf.Sin(timer/2)*10;
				break;
			case 1:
				lightrange = 95.48F+Mathf.Sin(timer/2)*20;
				break;
			case 2:
				lightrange = 150.0+Mathf.Sin(timer/2)*30;
				break;
			case 3:
				lightrange = 195.48F+Mathf.Sin(timer/2)*20;
				break;
			case 4:
				lightrange = 95.48F+Mathf.Sin(timer/2)*20;
				// Level 4 dims by the player's static volume: staticvol 0.5 halves the range, and
				// 1 gives range 0.
				lightrange = lightrange * (1 - ((FPSWalker_Core)playerposition.GetComponent("FPSWalker_Core")).staticvol);
				break;
		}
		return lightrange;
	}
	
	void FixedUpdate()
	{
		timer += Time.deltaTime;
		
		if (lightmode == 0)
			this.setlight(this.currentlightlevel());
		else if (lightmode == 1)
			this.setlight(0);
		else if (lightmode > 120)
		{
			this.setlight(500);
			(GetComponent(typeof(Light)) as Light).intensity = 1 + (180-lightmode)/60.0F * 7;
			lightmode--;
		}
		else if (lightmode > 1)
		{
			this.setlight(500);
			(GetComponent(typeof(Light)) as Light).intensity = 7.0F*lightmode/120.0F+1;
			lightmode--;
			if (lightmode == 1)
			{
				(GetComponent(typeof(Light)) as Light).intensity = 1;
				lightmode = 0;
			}
		}
	}
}
