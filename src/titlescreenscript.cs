/*
 * Draws the title screen with immediate-mode GUI each frame: three labels, plus buttons that load
 * scene index 17 or 18 or quit.
 */
using System;
using UnityEngine;

[Serializable]
public class titlescreenscript : MonoBehaviour
{
    public GUIStyle customGuiStyle;

    public void OnGUI()
    {
        // Offsets are subtracted from Screen.height so the block stays anchored to the bottom edge
        // at any resolution.
        GUI.Label(new Rect(10, Screen.height - 130, 400, 30), "At a Distance", customGuiStyle);
        GUI.Label(new Rect(10, Screen.height - 105, 400, 30), "By Alex Sample / Created for Example Showcase 2011");
        GUI.Label(new Rect(10, Screen.height - 88, 400, 30), "Version 1.0, 7th December 2011");
        if (GUI.Button(new Rect(10, Screen.height - 60, 120, 20), "Start Left Brain")) Application.LoadLevel(17);
        if (GUI.Button(new Rect(150, Screen.height - 60, 120, 20), "Start Right Brain")) Application.LoadLevel(18);
        if (GUI.Button(new Rect(60, Screen.height - 30, 160, 20), "Quit")) Application.Quit();
    }
}
