// Stand-in for SysFontText (SysFont plug-in): a text label drawn with the device's system font; here it keeps its text.
using UnityEngine;

public class SysFontText : MonoBehaviour
{
	public string _text = "";

	public string Text
	{
		get { return _text; }
		set { _text = value; }
	}
}
