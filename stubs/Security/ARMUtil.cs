// Stand-in for ARMUtil, the Android licence check (ARM) plug-in. There is no store licence here, so the
// check always refuses: once started it reports ARM_FAILURE.
using UnityEngine;

public static class ARMUtil
{
	public enum StateEnum { ARM_NONE, ARM_ERROR, ARM_FAILURE, ARM_SUCCESS }

	/// <summary>The inspector settings of one licence check.</summary>
	[System.Serializable]
	public class ARMParam
	{
	}

	static StateEnum _state = StateEnum.ARM_NONE;

	public static void StartARM(ARMParam p)
	{
		_state = StateEnum.ARM_FAILURE;
	}

	public static StateEnum GetARMState()
	{
		return _state;
	}

	public static string GetARMResult()
	{
		return "The licence check failed: this copy is not licensed.";
	}

	public static string GetARMResultKR()
	{
		return "라이선스 확인에 실패했습니다.";
	}

	public static void Vibrate(int ms)
	{
		Debug.Log("ARMUtil: vibrate " + ms + " ms");
	}

	public static void Finish()
	{
		_state = StateEnum.ARM_NONE;
	}
}
