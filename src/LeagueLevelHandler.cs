/*
 * Serialized HP and attack power values for a league level, exposed read-only.
 */
using UnityEngine;

[System.Serializable]
public class LeagueLevelHandler {
	public float	_HP;
	public float	_AttackPower;
	
	public float HP {
		get {return _HP;}
	}
	
	public float attackPower {
		get {return _AttackPower;}
	}
}
