using UnityEngine;

[AddComponentMenu("EZ GUI/Controls/SpriteTextAlignHelper")]
public class SpriteTextAlignHelper : MonoBehaviour, CustomInspectorHelper 
{
	public SpriteText.Alignment_Type alignment;
	public SpriteText.Anchor_Pos anchor;
	public float characterSize;
	
	protected object[] lastObjs;
	protected bool isManualText;
}
