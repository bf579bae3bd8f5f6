/*
 * Holds the world series league select panel, career continue popup and next match panel, each
 * exposed through a read-only property.
 */
using UnityEngine;

using System;

[Serializable]
public class WorldSeriesUI
{
	public UIPanel _LeagueSelectPanel;
	public UIPopupCareer _ContinuePanel;
	public UIPanel _NextMatchPanel;

    public UIPanel nextMatchPanel { get { return _NextMatchPanel; } }

    public UIPopupCareer continuePanel { get { return _ContinuePanel; } }
    public UIPanel leagueSelectPanel { get { return _LeagueSelectPanel; } }
}
