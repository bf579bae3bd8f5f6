using UnityEngine;

/// <summary>
/// The ad shown in the free version before a match or a result choice. Ads are not shown here: the
/// panel closes at once and, as a closed ad does, calls the method back on the script.
/// </summary>
public class UIAdPanel : MonoBehaviour
{
	public void Begin(MonoBehaviour script, string method)
	{
		script.Invoke(method, 0f);
	}
}
