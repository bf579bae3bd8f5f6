// Stand-in for PlayMaker's PlayMakerGUI component (global namespace): the in-game FSM debug overlay; draws nothing.
using UnityEngine;

public class PlayMakerGUI : MonoBehaviour
{
	public bool drawStateLabels = true;
	public bool drawGizmos = true;
}
