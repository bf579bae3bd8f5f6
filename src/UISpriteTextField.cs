using UnityEngine;

/// <summary>
/// SpriteText를 텍스트로 사용하는 UITextField
/// </summary>
public class UISpriteTextField : UITextField
{
	// 관리하는 텍스트들
	public SpriteText[] spriteTexts;
	public SysFontText[] sysfontTexts;

	public override string SetInputText(string inputText, ref int insertPt)
	{
		// The sprite and system-font texts copy this.Text after the base has applied the input,
		// not the returned string.
		string result = base.SetInputText(inputText, ref insertPt);

		if (null != spriteTexts)
		{
			foreach (SpriteText text in spriteTexts)
			{
				text.Text = this.Text;
			}
		}

		if (null != sysfontTexts)
		{
			// 씽크 맞춰주기
			foreach (SysFontText text in sysfontTexts)
			{
				text.Text = this.Text;
			}
		}

		// Logs the typed input, the result and the field text for each edit.
		Debug.Log(string.Format("Input Name: {2}\n{0}\n{1}", result, Text, inputText));

		return result;
	}
}
