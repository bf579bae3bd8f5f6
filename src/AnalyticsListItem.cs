/*
 * Shows one result-list row: a title, a value and a best marker, and hands its child SpriteText
 * components to the base UIListItem through childTexts.
 */
using UnityEngine;

public class AnalyticsListItem : UIListItem
{
    public SpriteTextHelper _title;
    public SpriteTextHelper _value;
    public GameObject _bestIcon;
    
    protected SpriteText[] _childTexts;
    
    protected override SpriteText[] childTexts
    {
        get { return _childTexts; }
    }

    protected override void Awake()
    {
        base.Awake();
        _childTexts = GetComponentsInChildren<SpriteText>();
    }

    public void SetListItem(string title, string valueStr, bool isBest)
    {
        _title.setText(title);
        _value.setText(valueStr);

        // The icon is shown only when isBest is true and hidden otherwise.
        CommonAction.Show(_bestIcon.transform, isBest);
    }
}
