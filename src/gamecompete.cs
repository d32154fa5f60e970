/*
 * Ends the game by trigger. On entry it sets the Point light mode to 1, deactivates the player
 * controller, Ambience and Noise, calls triggerendgame on the Logic object cached in Awake, and
 * removes itself.
 */
using System;
using UnityEngine;

[Serializable]
public class gamecompete : MonoBehaviour
{
	public GameObject gamelogic = null;

	public void Awake()
	{
		gamelogic = GameObject.Find("Logic");
	}
	
	public void OnTriggerEnter()
	{
		GameObject.Find("Point light").GetComponent<lightbreathing_normal>().lightmode = 1;
		GameObject.Find ("First Person Controller").active = false;
		GameObject.Find ("Ambience").active = false;
		GameObject.Find ("Noise").active = false;
		gamelogic.GetComponent<gamelogic>().triggerendgame();
		Destroy(this.gameObject);
	}
}
