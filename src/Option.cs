/// <summary>
/// The player's settings, saved as they change: music, sound effects, vibration and local push
/// notices. All are on until switched off.
/// </summary>
public class Option
{
	protected static Option _instance;
	public static Option instance
	{
		get
		{
			if (null == _instance)
				_instance = new Option();
			return _instance;
		}
	}

	public bool bgmON
	{
		get { return PlayerPrefsX.GetBool("Option/BGM", true); }
		set { PlayerPrefsX.SetBool("Option/BGM", value); }
	}

	public bool soundON
	{
		get { return PlayerPrefsX.GetBool("Option/Sound", true); }
		set { PlayerPrefsX.SetBool("Option/Sound", value); }
	}

	public bool vibrationON
	{
		get { return PlayerPrefsX.GetBool("Option/Vibration", true); }
		set { PlayerPrefsX.SetBool("Option/Vibration", value); }
	}

	public bool localPush
	{
		get { return PlayerPrefsX.GetBool("Option/LocalPush", true); }
		set { PlayerPrefsX.SetBool("Option/LocalPush", value); }
	}
}
