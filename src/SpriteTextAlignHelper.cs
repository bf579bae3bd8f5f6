/*
 * Holds inspector-editable alignment, anchor and character size for a SpriteText, and supplies the
 * CustomInspectorHelper paths to the string files.
 */
using UnityEngine;

[AddComponentMenu("EZ GUI/Controls/SpriteTextAlignHelper")]
public class SpriteTextAlignHelper : MonoBehaviour, CustomInspectorHelper 
{
	public SpriteText.Alignment_Type alignment;
	public SpriteText.Anchor_Pos anchor;
	public float characterSize;
	
	protected object[] lastObjs;
	protected bool isManualText;
	// CustomInspectorHelper: the string table's files, as in StringTable.
	public string relativePath { get { return "Strings"; } }
	/// <summary>
	/// Joins dataPath with Resources/Strings and turns backslashes into forward slashes.
	/// </summary>
	public string fullPath { get { return System.IO.Path.Combine(Application.dataPath, System.IO.Path.Combine("Resources", relativePath)).Replace('\\', '/'); } }
}
