/*
 * Holds the two BoxerInfoUI panels and other match-screen widgets. showTotalRankBackground shows
 * the rank background at a fixed 300 by 200 scale, or hides it by scaling it to zero.
 */
using UnityEngine;

using System;

[Serializable]
public class MatchInfoUI
{
    public BoxerInfoUI boxer1P;
    public BoxerInfoUI boxer2P;
    public PackedSprite locked;
    public UIButton delete;

    public PackedSprite challenger;

    public MissionSign missionSign;

    public UIRankingTab totalRank;
    public GameObject totalRankBackground;

    public GameObject completeGrade;

    public void showTotalRankBackground( bool show)
    {
        if (show)
        {
            totalRankBackground.transform.localScale = new Vector3(300, 200, 0);
        }
        else
        {
            totalRankBackground.transform.localScale = Vector3.zero;
        }
    }
}
