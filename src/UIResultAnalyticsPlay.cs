/*
 * Fills the fight-result scroll list with play statistics, one possible row per ePlayAnalytics
 * type, with a pause between types. MakeAnalytics reads the player's match record and GameManager
 * flags and builds an AnalyticsListItem from a colored title and value. Achievement rows are left
 * out unless they were earned. When all types are done, GUIEventHandler is told the result
 * animation has ended.
 */
using UnityEngine;
using System;
using System.Collections;

public class UIResultAnalyticsPlay : MonoBehaviour {
    
    public GameObject _listItem;
    public enum ePlayAnalytics
    {
        _CLEAR_TIME = 0,
        _MAX_COMBO = 1,
        _ATTACK_PERCENT = 2,
        _WEAVING_PERCENT = 3,
        _GUARD_PERCENT = 4,
        _MISSION_CLEAR = 5,
        _FIRST_HIT = 6,
        _KO_WIN = 7,
        _PERPECT_WIN = 8,
        _MEGAPUNCH_FINISH = 9,
        _COUNT_OF_TYPE = 10
    }
    public float _effectTime_perItem;
    private UIScrollList _listView;
    
    // Use this for initialization
    public void Awake()
    {
        // The list lives under the fight result's nextPanel, not under this object, and is
        // scrolled to the top before rows are added.
        _listView = GUIEventHandler.instance._FightResult.nextPanel.GetComponentInChildren<UIScrollList>();
        _listView.ScrollListTo(0f);
        
        StartCoroutine(makeList());
    }
    
    public IEnumerator makeList()
    {
        // Rows appear in enum order, from _CLEAR_TIME up to but not including _COUNT_OF_TYPE.
        for (int i = 0; i < (int)ePlayAnalytics._COUNT_OF_TYPE; ++i)
        {
            UIListItem item = MakeAnalytics((ePlayAnalytics)i);
            if (item != null)
                _listView.AddItem(item);
            
            // The wait also runs for skipped types, so the total is 10 × _effectTime_perItem
            // whether or not rows were added; with 0.2 s that is 2 s.
            yield return new WaitForSeconds(_effectTime_perItem);
        }
        
        // Runs once, after the final wait.
        GUIEventHandler.instance.OnResultScoreAnimEnd();
    }
    
    public void OnDisable()
    {
        _listView.ClearList(true);
    }
    
    public AnalyticsListItem MakeAnalytics(ePlayAnalytics type)
    {
        StringTable.StringId titleId = StringTable.StringId.Null;
        MatchRecord rec = GameManager.instance.player.record;
        string valueStr = string.Empty;
        
        // These color tags are prefixed to the text given to the list item; every row uses these
        // defaults except clear time.
        string titleColor = "[#FFFFFF]";
        string valueColor = "[#936500]";
        
        float praiseValue = 0f;
        bool isBest = false;
        
        switch (type)
        {
        case ePlayAnalytics._CLEAR_TIME:
            titleColor = valueColor = "[#1E72FF]";
            titleId = StringTable.StringId.Result_PlayAnalytics_ClearTime;
            TimeSpan ts = TimeSpan.FromSeconds(GameManager.instance.elapsedMatchTime);
            // Minutes, seconds and hundredths: 83.456 seconds gives 1, 23 and 456/10 = 45, shown
            // as "01:23:45".
            valueStr = string.Format("{0:00}:{1:00}:{2:00}", ts.Minutes, ts.Seconds, ts.Milliseconds/10);
            break;
            
        case ePlayAnalytics._ATTACK_PERCENT:
            titleId = StringTable.StringId.Result_PlayAnalytics_AttackSuccess;
            praiseValue = rec.GetAttackSuccessPercent();
            // The row is marked best when this match's percent is above zero and at least the
            // saved value for this key, so a tie counts.
            isBest = calcBest(praiseValue, SaveData.GetSuccessPercent("AttackSuccess"));
            valueStr = rawToGameString(praiseValue, rec.calcTotalSuccessAttackCount, rec.calcTotalAttackCount);
            break;
            
        case ePlayAnalytics._GUARD_PERCENT:
            titleId = StringTable.StringId.Result_PlayAnalytics_GuardSuccess;
            praiseValue = rec.GetGuardSuccessPercent();
            isBest = calcBest(praiseValue, SaveData.GetSuccessPercent("GuardSuccess"));
            valueStr = rawToGameString(praiseValue, rec.calcTotalSuccessGuardCount, rec.calcTotalGuardCount);
            break;
            
        case ePlayAnalytics._WEAVING_PERCENT:
            titleId = StringTable.StringId.Result_PlayAnalytics_WeavingSuccess;
            praiseValue = rec.GetWeavingSuccessPercent();
            isBest = calcBest(praiseValue, SaveData.GetSuccessPercent("WeavingSuccess"));
            valueStr = rawToGameString(praiseValue, rec.calcTotalSuccessWeavingCount, rec.calcTotalWeavingCount);
            break;
            
        case ePlayAnalytics._FIRST_HIT:
            // Achievement rows return null when not earned, and makeList skips null; when a row is
            // shown, its value is the Yes text.
            if (GameManager.instance.isFirstHit == false)
                return null;
            
            titleId = StringTable.StringId.Result_PlayAnalytics_FirstHit;
            valueStr = isComplete(GameManager.instance.isFirstHit);
            break;
            
        case ePlayAnalytics._MISSION_CLEAR:
            // Any exception while reading matchMission, including a null matchMission, is logged
            // and the row is skipped.
            try
            {
                if (GameManager.instance.matchMission.complete == false)
                    return null;
                
                titleId = StringTable.StringId.Result_PlayAnalytics_MissionClear;
                valueStr = isComplete(GameManager.instance.matchMission.complete);
            }
            catch (Exception e)
            {
                Debug.Log("MISSION ANALYTICS EXCEPTION : " + e.ToString());
                return null;
            }
            break;
            
        case ePlayAnalytics._KO_WIN:
            if (GameManager.instance.wonKO == false)
                return null;
            
            titleId = StringTable.StringId.Result_PlayAnalytics_KOWin;
            valueStr = isComplete(GameManager.instance.wonKO);
            break;
            
        case ePlayAnalytics._MAX_COMBO:
            // A maximum combo of zero leaves the row out.
            if (GameManager.instance.maxComboHit == 0)
                return null;
            
            titleId = StringTable.StringId.Result_PlayAnalytics_MaxCombo;
            valueStr = GameManager.instance.maxComboHit.ToString();
            break;
            
        case ePlayAnalytics._MEGAPUNCH_FINISH:
            if (GameManager.instance.isMegaDown == false)
                return null;
            
            titleId = StringTable.StringId.Result_PlayAnalytics_MegaFinish;
            valueStr = isComplete(GameManager.instance.isMegaDown);
            break;
            
        case ePlayAnalytics._PERPECT_WIN:
            if (GameManager.instance.wonPerfect == false)
                return null;
            
            titleId = StringTable.StringId.Result_PlayAnalytics_PerpectWin;
            valueStr = isComplete(GameManager.instance.wonPerfect);
            break;
        }
        
        // Each row is a new copy of the _listItem prefab, which must carry an AnalyticsListItem
        // component.
        GameObject item = Instantiate(_listItem) as GameObject;
        AnalyticsListItem listItem = item.GetComponent<AnalyticsListItem>();        
        listItem.SetListItem(titleColor + StringTable.instance.GetItem(titleId), valueColor + valueStr, isBest);
        return listItem;
    }
    
    private string isComplete(bool complete)
    {
        StringTable.StringId nameId = complete ? StringTable.StringId.Menu_BtnName_Yes
                                                                          : StringTable.StringId.Menu_BtnName_No;
        return StringTable.instance.GetItem(nameId);
    }
    
    private string rawToGameString(float percent, int success, int total)
    {
        // float.Equals treats NaN as equal to NaN, so a NaN percent is printed as 0.
        if(percent.Equals(float.NaN))
            percent = 0;
        // The percent is rounded to a whole number: 66.6 with 2 of 3 gives "67% (2/3)".
        return string.Format("{0}% ({1}/{2})", percent.ToString("0"), success, total);
    }
    
    private bool calcBest(float now, float saved)
    {
        // now 50 against saved 50 gives true; now 0 never counts as best, even when the saved
        // value is 0.
        if(now>0 && now>=saved)
            return true;
        else
            return false;
    }
}
