using UnityEngine;

/// <summary>
/// Serialized look of a tired boxer (Constants._ExhaustAnimation, _ExhaustExpression): the named
/// animation or expression applies while the boxer's condition (0..100) is at or below _Condition.
/// </summary>
[System.Serializable]
public class ExhaustStep
{
	public int _Condition;
	public string _Name;

	public int condition { get { return _Condition; } }
	public string name { get { return _Name; } }
}
