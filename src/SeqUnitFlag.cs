/*
 * When its sequence begins, sets the on/off flag chosen by _Flag to _Enable. That flag is either
 * the game camera following the player or the two boxers looking at each other. Each setter does
 * nothing when its singleton is missing.
 */
using UnityEngine;

[AddComponentMenu("Sequence/Units/Flag")]
public class SeqUnitFlag : SeqUnit
{
	public FlagType _Flag;
    public enum FlagType
    {
        GAME_CAMERA_FOLLOW,
        FACING_BOXER
    }

    public bool _Enable;

	public SeqUnitFlag() : base(){}
	
	public override void BeginSeq()
    {
        switch (_Flag)
        {
            case FlagType.GAME_CAMERA_FOLLOW:
                EnableGameCamera(_Enable);
                break;
            case FlagType.FACING_BOXER:
                EnableFacing(_Enable);
                break;
        }
	}

    protected void EnableGameCamera(bool enable)
    {
        if (null == GameCamera.instance)
            return;

        GameCamera.instance.followToPlayer = enable;
    }

    protected void EnableFacing(bool enable)
    {
        if (null == GameManager.instance)
            return;

        GameManager.instance.LookAtEachOther(enable);
    }
}
