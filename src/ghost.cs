/*
 * Shows a ghost's skinned mesh in flickering bursts while the player is close. Awake finds the
 * player and the progression mode. Update then drives meshflicker and picks show or hide from its
 * hundredths. showmesh and hidemesh record the renderer state in meshon, so the renderer is
 * written only when the state changes.
 */
using UnityEngine;
using System;

[Serializable]
public class ghost : MonoBehaviour
{
	private gamelogic logic;
	private GameObject playerpos;
	private int progmode = -1;
	public int ghostprog;
	private int ghostactive = 0;
	private int meshon = 0;
	private float ghostdistance = 0;
	public float meshflicker = 0;

	void Awake()
	{
		playerpos = GameObject.Find("First Person Controller");
		GameObject logicobj = GameObject.Find("Logic");
		if (logicobj != null)
			logic = (gamelogic)logicobj.GetComponent("gamelogic");
		if (logic != null)
		{
			// Without a Logic object or its gamelogic, progmode keeps -1.
			progmode = logic.progressionmode;
		}

		// Only a ghost whose ghostprog matches the progression mode is active.
		if (progmode == ghostprog)
		{
			ghostactive = 1;
		}
	}

	public void showmesh()
	{
		if (meshon == 0)
			(transform.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer).enabled = true;
		meshon = 1;
	}

	public void hidemesh()
	{
		if (meshon == 1)	
			(transform.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer).enabled = false;
		meshon = 0;
	}

	void Update()
	{
		if (ghostactive == 1)
		{
			ghostdistance = Vector3.Distance(playerpos.transform.position, transform.position);

			// Within 5 units, meshflicker grows by elapsed time, and it shrinks otherwise. The
			// clamps below then hold it between 0 and 0.5.
			if (ghostdistance >= 5)
				meshflicker -= Time.deltaTime;
			else
				meshflicker += Time.deltaTime;

			if (meshflicker < 0)
				meshflicker = 0;
			if (meshflicker > .5)
				meshflicker = .5F;

			if (meshflicker >= 1)
				hidemesh();
			else if (meshflicker >= .3F)
			{
				// For example, 0.33 gives 33, which divides by 3, so the mesh shows, while 0.34
				// gives 34 and the mesh hides.
				if (UnityScript.Lang.UnityBuiltins.parseInt(meshflicker*100.0F)%3 == 0)
					showmesh();
				else
					hidemesh();
			}
			else
			{
				if (UnityScript.Lang.UnityBuiltins.parseInt(meshflicker*100.0F)%2 == 0)
					showmesh();
				else
					hidemesh();
			}
		}
	}
}
