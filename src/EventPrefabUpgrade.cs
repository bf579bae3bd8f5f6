/*
 * Holds one prefab per trained stat. GetValue maps a StatUpgradeInfo.Type to its field, and a type
 * with no case, or a field left unassigned, gives null.
 */
using UnityEngine;

/// <summary>
/// Serialized prefab for each stat (Constants._EffectTrain, _TextEffectTrain).
/// </summary>
[System.Serializable]
public class EventPrefabUpgrade
{
	public GameObject _Health;
	public GameObject _Mental;
	public GameObject _Jab;
	public GameObject _Hook;
	public GameObject _Uppercut;

	public GameObject GetValue(StatUpgradeInfo.Type type)
	{
		switch (type)
		{
		case StatUpgradeInfo.Type.HEALTH:	return _Health;
		case StatUpgradeInfo.Type.MENTAL:	return _Mental;
		case StatUpgradeInfo.Type.JAB:		return _Jab;
		case StatUpgradeInfo.Type.HOOK:		return _Hook;
		case StatUpgradeInfo.Type.UPPERCUT:	return _Uppercut;
		}
		return null;
	}
}
