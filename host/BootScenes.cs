// The start: the boot scenes behind the licence check: the splash, then the login.
using UnityEngine;

public static class BootScenes
{
	public static void BuildSplash()
	{
	}

	public static void BuildLogin()
	{
	}
}
