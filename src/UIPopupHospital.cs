/*
 * Popup showing the cure fee from the league manager and the cure value from Constants; OK asks
 * GUIEventHandler to perform the cure, and Close or Cancel just ends the popup.
 */
using UnityEngine;

public class UIPopupHospital : UIPanel 
{
    protected static UIPopupHospital _instance;
    public SpriteText[] _DescTextFee;
    public SpriteText[] _DescTextEffect;

    public static UIPopupHospital instance
    {
        get
        {
            if (null == _instance)
            {
                // The getter never assigns _instance itself: it instantiates the tagged prefab and
                // relies on that object's Awake setting it, so it returns null if the prefab is
                // missing.
                GameObject prefab = ResourceManager.instance.FindResourceWithTag("PopupHospital") as GameObject;
                if (null != prefab)
                {
                    GameObject parent = UIPanelManager.instance.gameObject;
                    CommonAction.CreateGameObjectAndAttach(prefab, parent);
                }
            }

            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }

    public void Refresh()
    {
        int fee = GameManager.leagueManager.cureFee;
        int effect = Constants.instance.cureValue;

        //First Title Text
        string s = string.Empty;
        s = StringTable.instance.GetItem(StringTable.StringId.WorldSeries_CureFee);
        // The fee fills placeholder {0} of the localized template.
        string strDescFee = string.Format(s, fee);

        //Second Title Text
        s = StringTable.instance.GetItem(StringTable.StringId.WorldSeries_CureEffect);
        string strDescEffect = string.Format(s, effect);

        if(_DescTextFee != null)
        {
            // Every label in each array gets the same text, so several labels can show one string;
            // a null array is skipped.
            foreach (SpriteText label in _DescTextFee)
                label.Text = strDescFee;
        }

        if(_DescTextEffect != null)
        {
            foreach (SpriteText label in _DescTextEffect)
                label.Text = strDescEffect;
        }
    }

    public void Begin()
    {
        GUIEventHandler.instance.BeginPopup(this);
        Refresh();
    }

    public void OnOK()
    {
        GUIEventHandler.instance.OnWorldSeriesCure();
    }

    public void Close()
    {
        OnCancel();
    }

    public void OnCancel()
    {
        GUIEventHandler.instance.EndPopup();
    }

}
