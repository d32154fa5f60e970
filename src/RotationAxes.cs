/*
 * Enumerates three mouse-axis choices: both axes, X only, or Y only.
 */
using System;
using UnityEngine;

[Serializable]
public enum RotationAxes
{
    MouseXAndY = 0,
    MouseX = 1,
    MouseY = 2,
}
