/*
 * Exposes an Animation reference and a wrap mode, Loop by default, plus the two path properties
 * required by CustomInspectorHelper; player returns this component's own GameObject.
 */
using UnityEngine;

public class AnimationHelper : MonoBehaviour, CustomInspectorHelper
{
    public int[] items;
    public Animation _anim;
    public WrapMode _WrapMode = WrapMode.Loop;
    
    protected int selected;
    protected float animMinSpeed;
    protected float animSpeed = 1.0f;
    protected float animMaxSpeed = 2.0f;
    protected Vector2 scrollPosition;
    protected float animListViewHeight = 300.0f;
    protected string filter = "";
    protected bool sorting = true;
    protected string curAnimName = "";
    protected float prevSpeed = 1.0f;
    protected bool m_started = false;
    public readonly float FRAMES_PER_SECOND = 30;
    
    public GameObject player
    {
        get { return gameObject; }
    }
    
    public WrapMode wrapMode
    {
        get { return _WrapMode; }
    }

    // CustomInspectorHelper: the string table's files, as in StringTable.
    public string relativePath { get { return "Strings"; } }
    /// <summary>
    /// Appends Resources/Strings to Application.dataPath, then turns backslashes into forward
    /// slashes so the path uses one separator style.
    /// </summary>
    public string fullPath { get { return System.IO.Path.Combine(Application.dataPath, System.IO.Path.Combine("Resources", relativePath)).Replace('\\', '/'); } }
}
