/*
 * Holds the shared look sensitivity and toggles the network GUI. Awake restores the saved
 * sensitivity and finds the object named "Network". It marks that GUI as shown and then loads
 * scene index 15. Each physics step, F5 and F10 hide or show the Connect and Chat panels together
 * with the cursor. The 0, minus and equals keys reset or scale the sensitivity and save it, and
 * the result is copied to gamelogic.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class p2globallogic : MonoBehaviour
{
    /// <summary>
    /// Read from PlayerPrefs in Awake, so the saved value survives scene loads and restarts;
    /// defaults to 1 when nothing is saved.
    /// </summary>
    public static float globalsensitivity = 1f;

    public GameObject networkgui;

    /// <summary>
    /// Debounce counter in physics steps; while it is above zero the sensitivity keys are ignored,
    /// so one press changes the value only once.
    /// </summary>
    public int senskeyheld = 0;

    public bool guivisable;

    public void hidenetworkgui()
    {
        if (guivisable)
        {
            // The properties are set by name at run time, so the Connect and Chat components must
            // expose showgui and showChat.
            RuntimeServices.SetProperty(networkgui.GetComponent("Connect"), "showgui", false);
            RuntimeServices.SetProperty(networkgui.GetComponent("Chat"), "showChat", false);
            guivisable = false;
            Screen.showCursor = false;
        }
    }

    public void shownetworkgui()
    {
        if (!guivisable)
        {
            RuntimeServices.SetProperty(networkgui.GetComponent("Connect"), "showgui", true);
            RuntimeServices.SetProperty(networkgui.GetComponent("Chat"), "showChat", true);
            guivisable = true;
            Screen.showCursor = true;
        }
    }

    public void resetgame()
    {
        Application.LoadLevel(15);
    }

    public void Awake()
    {
        globalsensitivity = UnityEngine.PlayerPrefs.GetFloat("JoypadLookSensitivity", 1f);
        networkgui = GameObject.Find("Network");
        guivisable = true;
        resetgame();
    }

    public void FixedUpdate()
    {
        if (Input.GetKey(KeyCode.F5)) hidenetworkgui();
        if (Input.GetKey(KeyCode.F10)) shownetworkgui();
        if (senskeyheld <= 0)
        {
            if (Input.GetKey(KeyCode.Alpha0))
            {
                senskeyheld = 4;
                globalsensitivity = 1f;
                UnityEngine.PlayerPrefs.SetFloat("JoypadLookSensitivity", globalsensitivity);
            }
            // Keys held in the same step all apply in order, so minus with equals gives 1 × 0.9 ×
            // 1.1 = 0.99 rather than 1.
            if (Input.GetKey(KeyCode.Minus))
            {
                senskeyheld = 4;
                globalsensitivity *= .9f;
                UnityEngine.PlayerPrefs.SetFloat("JoypadLookSensitivity", globalsensitivity);
            }
            if (Input.GetKey(KeyCode.Equals))
            {
                senskeyheld = 4;
                globalsensitivity *= 1.1f;
                UnityEngine.PlayerPrefs.SetFloat("JoypadLookSensitivity", globalsensitivity);
            }
        }
        else
        {
            senskeyheld--;
            // Holding any of the keys pins the counter at 2, so it reaches zero only two steps
            // after all of them are released.
            if (Input.GetKey(KeyCode.Alpha0)) senskeyheld = 2;
            if (Input.GetKey(KeyCode.Minus)) senskeyheld = 2;
            if (Input.GetKey(KeyCode.Equals)) senskeyheld = 2;
        }
        // MouseLook reads the sensitivity from gamelogic.
        gamelogic.globalsensitivity = globalsensitivity;
    }
}
