using UnityEngine;

/// <summary>
/// One step of a sequence. The units on an object share that object's bundle, which holds the
/// target the steps act on.
/// </summary>
public class SeqUnit : MonoBehaviour
{
	protected SeqBundle _seqBundle;

	protected virtual void Awake()
	{
		_seqBundle = GetComponent<SeqBundle>();
		if (null == _seqBundle)
			_seqBundle = gameObject.AddComponent<SeqBundle>();
	}

	/// <summary>
	/// Runs the step.
	/// </summary>
	public virtual void BeginSeq()
	{
	}
}
