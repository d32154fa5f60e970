/*
 * Drives a point light's range like lightbreathing_normal but without player placement. Awake
 * zeroes the range and fixes light level 1. Each physics step, lightmode chooses sine breathing
 * (0), a fade to dark (1) or a timed flash toward range 500 (above 1).
 */
using UnityEngine;
using System;

[Serializable]
public class lightbreathing_p2 : MonoBehaviour
{
	public float currentlight = 0F;
	public int lightlevel;
	public float timer = 0F;
	public int lightmode = 0;

	void Awake()
	{
		(GetComponent(typeof(Light)) as Light).range = 0;
		currentlight = 0;
		lightmode = 0;
		lightlevel = 1;
	}

	public void setlight(double t)
	{
		currentlight = (GetComponent(typeof(Light)) as Light).range;
		if ((lightmode > 1) && (currentlight < t))
		{	
			currentlight += 500;
			if (currentlight > t)
				currentlight = (float)t;
		}
		
		if (currentlight < t)
		{	
			currentlight += 5;
			if (currentlight > t)
				currentlight = (float)t;
		}
		else if (currentlight > t)
		{	
			// Here the range falls 5 per step, as fast as it rises, so dimming from 95 to 0 takes
			// 19 steps.
			currentlight -= 5;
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
				// Level 1 breathes between about 75.5 and 95.5 over a cycle of about 12.6 seconds.
				lightrange = 85.48F+Mathf.Sin(timer/2)*10;
				break;
			case 2:
				lightrange = 150.0+Mathf.Sin(timer/2)*30;
				break;
			case 3:
				lightrange = 195.48F+Mathf.Sin(timer/2)*20;
				break;
			case 4:
				lightrange = 95.48F+Mathf.Sin(timer/2)*20;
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
