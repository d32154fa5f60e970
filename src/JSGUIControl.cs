/*
 * Draws two buttons on every GUI pass that call SetLayer with 0 or 1 on the HierachySwitcher taken
 * from RootCube in Start. The buttons need Start to have run and RootCube to carry that component.
 */
using System;
using UnityEngine;

[Serializable]
public class JSGUIControl : MonoBehaviour
{
    
    
    private HierachySwitcher hierachySwitcher = null;
    
    public void Start()
    {
        var cubeRoot = GameObject.Find("RootCube");
        hierachySwitcher = (HierachySwitcher)cubeRoot.GetComponent(typeof(HierachySwitcher));
    }
    
    public void OnGUI()
    {
        if (GUILayout.Button("Set Layer 0"))
        {
            hierachySwitcher.SetLayer(0);
        }
        if (GUILayout.Button("Set Layer 1"))
        {
            hierachySwitcher.SetLayer(1);
        }
        GUILayout.Label("the camera only draws layer 0. :)");
    }
}
