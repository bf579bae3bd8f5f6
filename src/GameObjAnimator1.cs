using UnityEngine;

/// <summary>
/// Switches the object between its named animations ("Show", "Hide"). Nothing is drawn, so it
/// keeps the name of the current one.
/// </summary>
public class GameObjAnimator1 : MonoBehaviour
{
	protected string _curAnimator;

	public void SetCurAnimator(string name)
	{
		_curAnimator = name;
	}
}
