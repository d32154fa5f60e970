/*
 * At start, places 125 copies of the Resources prefab named connection on a 5 by 5 by 5 grid, 50
 * units apart starting at the origin. Each copy is scaled to 500.
 */
using UnityEngine;
using System;

[Serializable]
public class Initlevel : MonoBehaviour
{
	public void Start()
	{
		int i = 0;
		int j = 0;
		int k = 0;
		GameObject o = null;
		while (k < 5)
		{
			j = 0;
			while (j < 5)
			{
				i = 0;
				while (i < 5)
				{
					o = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("connection"));
					o.transform.position = new Vector3(i * 50, j * 50, k * 50);
					o.transform.localScale = new Vector3(500f, 500f, 500f);
					i++;
				}
				j++;
			}
			k++;
		}
	}
}
