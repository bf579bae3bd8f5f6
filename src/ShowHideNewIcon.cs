/*
 * Shows or hides a new-notice marker for the event named in _EventName, based on a saved flag, and
 * while shown spawns a background under the main menu panel and moves the marker's parent relative
 * to it in z.
 */
using UnityEngine;

public class ShowHideNewIcon : MonoBehaviour 
{
    public string _EventName;
    protected UIMainMenuPanel _villagePanel;
    protected GameObject _bgInstance;
    public GameObject _bgPrefab;
    protected Vector3 pos_origin;

	protected GameObject gameObj;

	protected bool m_started;
    // Use this for initialization
	void Start () 
    {
		m_started = true;
        Show(IsShow());
	}
	
	void Awake()
	{
		gameObj = transform.gameObject;
		pos_origin = transform.parent.localPosition;        
	}
	
	void OnEnable () 
    {
        // The first OnEnable comes before Start, which calls Show itself; later enables re-read
        // the saved flag.
        if (!m_started)
        {
            return;
        }
        
        Refresh();
	}

    protected virtual bool IsShow()
    {
        return SaveData.GetNoticeNew(_EventName);
    }

    public void Show( bool show )
    {
        gameObj.SetActiveRecursively(show);
        
        if (_villagePanel == null)
        {
            _villagePanel = FindObjectOfType(typeof(UIMainMenuPanel)) as UIMainMenuPanel;
        }
        
        if (_bgPrefab == null)
        {
            return ;
        }
        
        if (show)
        {
            if (_bgInstance == null)
            {
                _bgInstance = CommonAction.CreateGameObjectAndAttach(_bgPrefab, _villagePanel.gameObject);
            }

            Vector3 pos = transform.parent.localPosition;
            // Puts the parent 15 units below the background's z; hiding restores the position
            // cached in Awake.
            pos.z = _bgInstance.transform.localPosition.z - 15;
            transform.parent.localPosition = pos;
        }
        else
        {
            CommonAction.SafeDestroy(_bgInstance);
            transform.parent.localPosition = pos_origin;
        }
    }

    public void Refresh()
    {
        Show(IsShow());
    }

}
