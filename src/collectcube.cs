/*
 * Collects a cube by trigger. On Awake, if Logic's cubes list already marks index thiscube as
 * taken, it destroys the object named Cube. On entry it sets the light mode, sends givekey with
 * the index, records it through getcube and removes itself.
 */
using System;
using UnityEngine;

[Serializable]
public class collectcube : MonoBehaviour
{
	public GameObject gamelogic = null;
	public int thiscube = 0;

	public void Awake()
	{
		gamelogic = GameObject.Find("Logic");
		if (gamelogic.GetComponent<gamelogic>().cubes[thiscube]==true)
			Destroy(GameObject.Find("Cube"));
	}

	public void OnTriggerEnter()
	{
		GameObject.Find("Point light").GetComponent<lightbreathing_normal>().lightmode = 180;
		GameObject.Find("NetworkListen").GetComponent<NetworkListen>().sendcommand("givekey," + thiscube.ToString());
		gamelogic.GetComponent<gamelogic>().getcube(thiscube);
		Destroy(this.gameObject);
	}
}
