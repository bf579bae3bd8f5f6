/// <summary>
/// The numbered sounds of the FX1 set (SoundManager.SoundType.FX1).
/// </summary>
public class SoundManagerFX1
{
	public enum Sound
	{
		SFX_RIZIN_UNLOCK,
	}
}
