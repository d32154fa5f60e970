using System;
using UnityEngine;

/// <summary>
/// Puts its object and every object below it on one layer: 8 is the held-item layer and 0 the
/// world's.
/// </summary>
[Serializable]
public class HierachySwitcher : MonoBehaviour
{
	public void SetLayer(int layer)
	{
		setlayerbelow(transform, layer);
	}

	void setlayerbelow(Transform t, int layer)
	{
		t.gameObject.layer = layer;
		foreach (Transform child in t)
			setlayerbelow(child, layer);
	}
}
