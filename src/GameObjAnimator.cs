using UnityEngine;

/// <summary>
/// Switches the object between its named animations ("Show", "Hide"): plays the clip of that name on
/// the object's Animation (its events come at their times) and puts the object in the pose the clip
/// ends in: hidden (scaled to nothing) after "Hide", shown after any other. Nothing is drawn, so the
/// pose is set at once.
/// </summary>
public class GameObjAnimator : MonoBehaviour
{
	public void SetCurAnimator(string name)
	{
		Animation anim = GetComponent<Animation>();
		if (null != anim)
		{
			anim.Play(name);
		}
		transform.localScale = ("Hide" == name) ? Vector3.zero : Vector3.one;
	}
}
