/*
 * League level picker for the league selected in GUIEventHandler: Begin loads its info and the
 * saved highest level, opens the popup and selects level 0; each level button updates the
 * description and lock icons, and OK starts the league only for an unlocked level.
 */
using UnityEngine;

public class UIPopupLeagueNew : UIPopupPanel 
{
	public SpriteTextHelper txtTitle;
	public SpriteText txtDesc;
    public GameObject[] lockedIcons;
    protected LeagueInfo leagueInfo;
    protected LeagueLevelData levelData;
    protected int maxLv;
    protected int level;

    private void UpdateLockedIcons()
    {
        int i = 0;
        foreach (GameObject obj in lockedIcons)
        {
            // Icons above the saved level are shown and the rest shrunk to zero: with maxLv 1,
            // icons 0 and 1 are hidden and icon 2 is shown.
            obj.transform.localScale = (i > maxLv? Vector3.one : Vector3.zero);
            i++;
        }
    }

    private void UpdateTitleText()
    {
        if (null == txtTitle) return;
        txtTitle.Refresh(new object[] {leagueInfo.displayName});
    }

    private void UpdateDescText()
    {
        bool isLocked = (level > maxLv);
        string s;
        if (isLocked)
        {
            // A locked level's message is built with the string for the level below it.
            s = string.Format(
                StringTable.instance.GetItem(StringTable.StringId.WorldSeries_LockedLevel),
                LeagueManager.GetLeagueLevelString(level - 1));
        }
        else
        {
            string strLevel = LeagueManager.GetLeagueLevelString(level);
            string strItems = string.Empty;
            // Prize names are joined with commas, skipping ids with no shop info: two known items
            // A and B give "A, B".
            foreach (int item in levelData.prizeItems)
            {
                ShopItemInfo itemInfo = ShopData.instance.GetItemInfo(item);
                if (null == itemInfo)
                {
                    continue;
                }
                if (string.IsNullOrEmpty(strItems))
                {
                    strItems = itemInfo.displayName;
                }
                else
                {
                    strItems += string.Format(", {0}", itemInfo.displayName);
                }
            }
            s = string.Format(
                StringTable.instance.GetItem(StringTable.StringId.UIText_Pop_Des_SelectLeagueLevel_02),
                strLevel, levelData.prizeMoney, strItems);
        }
        txtDesc.Text = s;
    }

    /// <summary>
    /// levelData must be set before UpdateDescText, which reads its prizes.
    /// </summary>
    private void SelectLevel(int lv)
    {
        level = lv;
        levelData = leagueInfo.GetLevelData(lv);
        UpdateDescText();
        UpdateLockedIcons();
    }

    public override void Begin()
    {
        string league = GUIEventHandler.instance.selectedLeague;
        leagueInfo = Constants.instance.GetLeagueInfo(league);
        maxLv = SaveData.GetLeagueLevel(league);
        base.Begin();
        SelectLevel(0);
        UpdateTitleText();
    }

    private void OnSelectLevel0()
    {
        SelectLevel(0);
    }

    private void OnSelectLevel1()
    {
        SelectLevel(1);
    }

    private void OnSelectLevel2()
    {
        SelectLevel(2);
    }

    private void OnOK()
    {
        if (level > maxLv)
        {
            return;
        }
        // The popup is ended before the new league starts and the mode changes.
        End();
        GameManager.instance.NewLeague(GUIEventHandler.instance.selectedLeague, level);
        GameManager.instance.ChangeToLeagueMode();
    }

    private void OnClose()
    {
        GUIEventHandler.instance.EndPopup();
    }

    /// <summary>
    /// Close calls EndPopup directly, which is what the base class's End does.
    /// </summary>
    private void Close()
    {
        OnClose();
    }

}
