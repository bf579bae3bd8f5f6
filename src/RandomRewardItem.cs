using UnityEngine;

[System.Serializable]
public class RandomRewardItem
{
	public string _Name;
	public PubMode.eRewardType _Type;  // PubMode에 따로 있으므로 중복해서 또 정의하는 미친 짓..
	/// <summary>
	/// Relative weight when a reward is drawn at random.
	/// </summary>
	public int _Chance;
	public string _Param;
	public string _IconName;
}
