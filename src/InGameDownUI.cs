/*
 * Holds the knockdown panel and two stun overlay transforms.
 */
using UnityEngine;

using System;

[Serializable]
public class InGameDownUI{
	public UIPanel mainPanel;

	public Transform stunOverlay1;
	public Transform stunOverlay2;
	
}
