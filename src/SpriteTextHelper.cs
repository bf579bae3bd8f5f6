/*
 * Sets the text of every SpriteText and SysFontText under this object to one of three things: a
 * string-table entry, that entry formatted with arguments, or a string the caller supplies. The
 * isManualText flag is set by setText and by the argument form of Refresh. It stops the
 * parameterless Refresh, and Start, from replacing that text with the plain table entry.
 */
using UnityEngine;

[AddComponentMenu("EZ GUI/Controls/SpriteTextHelper")]
public class SpriteTextHelper : MonoBehaviour, CustomInspectorHelper
{
	public StringTable.StringId stringId;
	public string stringIdTextField;
	protected string manualText;
	protected object[] lastObjs;
	protected bool isManualText;

	public SpriteTextHelper()
	{
	}

	public void Awake()
	{
	}

	/// <summary>
	/// Uses the table entry only while no manual text is set, and clears any saved format arguments
	/// first.
	/// </summary>
	public virtual void Refresh()
	{
		if (!isManualText)
		{
			lastObjs = null;
			if ((manualText == null) || (manualText.Length == 0))
			{
				string str = StringTable.instance.GetItem(this.stringId);
				this.UpdateText(str);
			}
		}
	}

	public virtual void setText(string str)
	{
		isManualText = true;
		lastObjs = null;
		manualText = str;
		this.UpdateText(str);
	}

	/// <summary>
	/// Example: if the table entry is "{0} gold" and objs is {5}, every label shows "5 gold".
	/// </summary>
	public virtual void Refresh(params object[] objs)
	{
		isManualText = true;
		lastObjs = objs;
		string text = string.Format(StringTable.instance.GetItem(this.stringId), objs);
		this.UpdateText(text);
	}

	protected virtual void Start()
	{
		if (!isManualText)
		{
			if (lastObjs != null)
			{
				this.Refresh(lastObjs);
			}
			else
			{
				this.Refresh();
			}
		}
	}

	/// <summary>
	/// Inactive children are included in the search, so hidden labels get the new text too.
	/// </summary>
	private void UpdateText(string str)
	{
		SpriteText[] spriteTexts = base.GetComponentsInChildren<SpriteText>(true);
		for (int i = 0; i < spriteTexts.Length; i++)
		{
			spriteTexts[i].Text = str;
		}
		SysFontText[] sysFontTexts = base.GetComponentsInChildren<SysFontText>(true);
		for (int j = 0; j < sysFontTexts.Length; j++)
		{
			sysFontTexts[j].Text = str;
		}
	}

	// CustomInspectorHelper: the string table's files, as in StringTable.
	public string relativePath { get { return "Strings"; } }
	public string fullPath { get { return System.IO.Path.Combine(Application.dataPath, System.IO.Path.Combine("Resources", relativePath)).Replace('\\', '/'); } }
}
