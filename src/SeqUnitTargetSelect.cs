/*
 * When its sequence begins, resolves one scene object chosen by _targetType and makes it the
 * target of the owning sequence bundle. The camera and athlete cases read the main camera or
 * GameManager's player and enemy. The award cases work only while the award game mode is active,
 * and they ask that mode for the object at the given place.
 */
using UnityEngine;

[AddComponentMenu("Sequence/Units/Target Select")]
public class SeqUnitTargetSelect : SeqUnit
{
	public TargetType _targetType;
    public enum TargetType
    {
        MAIN_CAMERA = 0,
        MAIN_ATHLETE,
        ENEMY_ATHLETE,
        AWARD_1ST,
        AWARD_2ND,
        AWARD_3RD,
        AWARD_EXTRA,
    }

	public SeqUnitTargetSelect() : base(){}
	
	public override void BeginSeq()
    {
        GameObject target = null;
        switch (_targetType)
        {
            case TargetType.MAIN_CAMERA:
                target = Camera.main.gameObject;
                break;
            case TargetType.MAIN_ATHLETE:
                target = GameManager.instance.player.gameObj;
                break;
            case TargetType.ENEMY_ATHLETE:
                target = GameManager.instance.enemy.gameObj;
                break;
            case TargetType.AWARD_1ST:
            case TargetType.AWARD_2ND:
            case TargetType.AWARD_3RD:
            case TargetType.AWARD_EXTRA:
                // In any other mode the award cases leave target null, so the bundle keeps its
                // current target.
                if (GameManager.instance.CheckGameMode(GameModeID.AWARD))
                {
                    AwardMode awardMode = (AwardMode)GameManager.instance.curGameMode;
                    // Subtracting AWARD_1ST gives indices 0 to 3 for first place through extra.
                    target = awardMode.GetTarget(_targetType - TargetType.AWARD_1ST);
                }
                break;
        }
        if (null != target)
		    _seqBundle.SetTarget(target);
	}
}
