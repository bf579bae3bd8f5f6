/*
 * Serializable fog settings: color, on/off flag, and start/end distances.
 */
using UnityEngine;
using System;

[System.Serializable]
public class FogParams
{
	public Color color;
	public bool enable = true;
	public float startDistance = 0.1f;
	public float endDistance = 1.0f;

}
