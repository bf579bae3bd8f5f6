/*
 * Holds the ranking panel, two materials for the default and selected states, a maximum name
 * length and the player's stats bar, each exposed read-only.
 */
using UnityEngine;

using System;

[Serializable]
public class RankingUI
{
    public UIRankingPanel _Panel;

	public Material _DefaultMaterial;
	public Material _SelectedMaterial;
	
	public int _MaxLengthName;
	
	public Transform _MyStatsBar;

	// Properties
	
	public UIRankingPanel panel { get { return _Panel; } }
	
	public Material defaultMaterial { get { return _DefaultMaterial; } }
	public Material selectedMaterial { get { return _SelectedMaterial; } }
	
	public int maxLengthName { get { return _MaxLengthName; } }
	
	public Transform myStatsBar { get { return _MyStatsBar; } }
}
