/*
 * At Awake, reads progressionmode from the Logic object's gamelogic and activates, with all its
 * children, the one progression object matching mode 1, 2 or 3. Any other mode, a missing Logic
 * object or an unset field activates nothing.
 */
using UnityEngine;
using System;

[Serializable]
public class progcontrol : MonoBehaviour
{
	private int progmode = -1;
	private gamelogic logic;
	public GameObject progression1;
	public GameObject progression2;
	public GameObject progression3;

	void Awake()
	{
		GameObject logicobj = GameObject.Find("Logic");
		if (logicobj != null)
			logic =  (gamelogic)logicobj.GetComponent("gamelogic");
		if (logic != null)
			progmode = logic.progressionmode;
		
		if (progmode == 1)
		{
			if (progression1 != null)
				progression1.SetActiveRecursively(true);
		}
		else if(progmode == 2)
		{
			if (progression2 != null)
				progression2.SetActiveRecursively(true);
		}
		else if(progmode == 3)
		{
			if (progression3 != null)
				progression3.SetActiveRecursively(true);
		}
	}
}
