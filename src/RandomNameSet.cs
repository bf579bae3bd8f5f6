/*
 * Serializable name with candidate countries; each read of country picks one entry at random,
 * falling back to a fixed code when none are listed.
 */
using UnityEngine;

[System.Serializable]
public class RandomNameSet
{
	public string _Name;
	public string[] _Country;

	public string name{ get{ return _Name; } }
	public string country
	{
		get
		{
			if( null == _Country || _Country.Length == 0 )
				return "wd"; // WORLD

			int idx = Random.Range(0, _Country.Length);
			return _Country[idx];
		}
	}
}
