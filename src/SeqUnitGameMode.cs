/*
 * When its sequence begins, selects the configured game mode, or does nothing if there is no
 * GameManager.
 */
using UnityEngine;

[AddComponentMenu("Sequence/Units/Select Game Mode")]
public class SeqUnitGameMode : SeqUnit
{
	public GameModeID mode;

	public SeqUnitGameMode() : base(){}
	
	public override void BeginSeq()
    {
		if(null == GameManager.instance)
			return;
		
        GameManager.instance.SelectMode(mode);
	}
}
