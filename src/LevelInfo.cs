using UnityEngine;

/// <summary>
/// One row of the level table: the total experience that reaches the next level and the cash a
/// level-up purchase costs at this level.
/// </summary>
[System.Serializable]
public class LevelInfo
{
	public int _exp;
	public int _cash;
}
