/*
 * Shares one RankData across its tab pages, handing it to a page's UIRankListPanel before each tab
 * switch, and can clear the list on every page. Every tab panel must be a UIRankListPanel, or the
 * casts throw InvalidCastException.
 */
using UnityEngine;

public class UIRankingTab : UIPopupTabMenu
{
	public RankData _rankBoard;

	public UIRankingTab()
	{
	}

	protected override void OnEnable()
	{
		base.OnEnable();
	}

	protected override void setTab(int index)
	{
		((UIRankListPanel)this._tabPages[index]._tabPanel).setRankBoard(this._rankBoard);
		base.setTab(index);
	}

	public void OnClearRanking()
	{
		UIPopupTabMenu.TabMenu[] tabPages = this._tabPages;
		for (int i = 0; i < tabPages.Length; i++)
		{
			((UIRankListPanel)tabPages[i]._tabPanel).ClearRanking();
		}
	}
}
