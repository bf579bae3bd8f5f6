/*
 * Country selection panel: two rendered frames after Init it preselects and scrolls to the list
 * item whose name matches a country chosen from the system language, and Next registers the
 * selected item's country code.
 */
using UnityEngine;

public class UIPanelPlayerCountry : UIPanel 
{
	public UIScrollList listCountry;
    protected int initFrame;

    protected override void Init()
    {
        base.Init();
        // Update scrolls once the rendered frame count reaches this value, two frames after Init.
        initFrame = Time.renderedFrameCount + 2;
    }

    private void Update()
    {
        if (Time.renderedFrameCount >= initFrame)
        {
            AutoScroll();
            // int.MaxValue keeps the check from passing again until the next Init.
            initFrame = int.MaxValue;
        }
    }
	
	private void AutoScroll()
	{
		string findCountry = FindCountry();
		// System languages without a case give an empty name, so nothing is selected or scrolled.
		if (string.IsNullOrEmpty(findCountry))
		{
			return ;
		}
		
		int ?selectedIndex = null;
		int i = 0;
		// Matching compares each item object's name with the string from FindCountry; the first
		// match wins.
		foreach (PrefabListItem item in listCountry.prefabItems)
		{
            if (findCountry == item.item.name)
			{
				selectedIndex = i;
				break;
			}
			i++;
		}
		if (selectedIndex.HasValue)
		{
			// The scroll position is the item's share of the list: index 3 of 10 items gives 0.3.
			float percent = (float)selectedIndex.Value / listCountry.Count;
			listCountry.SetSelectedItem(selectedIndex.Value);
			listCountry.ScrollListTo(percent);
		}
	}
	
	public string FindCountry()
	{
		switch (Application.systemLanguage)
		{
	        case SystemLanguage.English: return "United_States_of_America";
	        case SystemLanguage.French: return "France";
	        case SystemLanguage.German: return "Germany";
	        case SystemLanguage.Italian: return "Italy";
	        case SystemLanguage.Japanese: return "Japan";
	        case SystemLanguage.Korean: return "South_Korea";
	        case SystemLanguage.Spanish: return "Spain";
	        case SystemLanguage.Chinese: return "China";
	        case SystemLanguage.Portuguese: return "Portugal";
	        case SystemLanguage.Russian: return "Russian_Federation";
	        case SystemLanguage.Bulgarian: return "Bulgaria";
	        // Catalan maps to the same item as Spanish.
	        case SystemLanguage.Catalan: return "Spain";
	        case SystemLanguage.Czech: return "Czech_Republic";
	        case SystemLanguage.Danish: return "Denmark";
	        case SystemLanguage.Dutch: return "Netherlands";
	        case SystemLanguage.Estonian: return "Estonia";
	        case SystemLanguage.Finnish: return "Finland";
	        case SystemLanguage.Greek: return "Greece";
	        case SystemLanguage.Hebrew: return "Israel";
	        case SystemLanguage.Hungarian: return "Hungary";
	        case SystemLanguage.Indonesian: return "Indonesia";
	        case SystemLanguage.Latvian: return "Latvia";
	        case SystemLanguage.Lithuanian: return "Lithuania";
	        case SystemLanguage.Norwegian: return "Norway";
	        case SystemLanguage.Polish: return "Poland";
	        case SystemLanguage.Romanian: return "Romania";
	        case SystemLanguage.Slovak: return "Slovakia";
	        case SystemLanguage.Slovenian: return "Slovenia";
	        case SystemLanguage.Swedish: return "Sweden";
	        case SystemLanguage.Thai: return "Thailand";
	        case SystemLanguage.Turkish: return "Turkey";
	        case SystemLanguage.Vietnamese: return "Vietnam";
	        default: return string.Empty;
		}
	}
	
	public void OnNext()
	{
		// Next does nothing until an item is selected; the cast expects selected items to be
		// CountryUIListItem.
		if (null == listCountry.SelectedItem)
		{
			return ;
		}

        var item = listCountry.SelectedItem as CountryUIListItem;
        string countryCode = item._countryCode;
        GameManager.instance.RegisterPlayerCountry(countryCode);
        // Also sets the saved new-notice flag for ArcadeMode, which ShowHideNewIcon reads through
        // SaveData.GetNoticeNew.
        SaveData.SetNoticeNew("ArcadeMode", true);
	}
    public void OnBack() {
        GUIEventHandler.instance.BringInPlayerNamePanel();
    }
}
