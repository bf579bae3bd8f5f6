/*
 * One ranking tab page. It shows a login prompt, a loading state, a message or a scroll list of
 * scores through the shared PopupStatus. The data comes from a RankData board that the owning tab
 * hands in with setRankBoard. When the panel is enabled, it asks the board to load only if the
 * list is empty. The results come back through OnRequestRankResult, which fills the list with one
 * item per score.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIRankListPanel : UITabPanel
{
	public GameObject _friendRankItemPrefab;
	public GameObject _myRankItemPrefab;
	private RankData _rankBoard;
	public HSPRanking.HSPRankingPeriod _period;
	public HSPRanking.HSPRankingScope _scope;
	public UIScrollList _rankListView;

	public UIRankListPanel()
	{
	}

	/// <summary>
	/// A null board is ignored and the previous one kept. Otherwise this panel's period and scope
	/// are set on the board before any load.
	/// </summary>
	public void setRankBoard(RankData rank_data)
	{
		if (!(rank_data == null))
		{
			this._rankBoard = rank_data;
			this._rankBoard.SetRankPeriod(this._period);
			this._rankBoard.SetRankScope(this._scope);
		}
	}

	protected void RefreshToLine()
	{
		this.OnEnablePanel();
	}

	/// <summary>
	/// A list that is already filled is only redrawn. Clearing it is what makes the next enable
	/// fetch again.
	/// </summary>
	public override void OnEnablePanel()
	{
		if (!HSPHelper.Instance.isAvailable())
		{
			this._status.setPopupStatus(PopupStatus.ePopupStatus.SHOW_LOGIN);
		}
		else if (this._rankListView.Count == 0)
		{
			this._status.setPopupStatus(PopupStatus.ePopupStatus.SHOW_LOADING);
			// The board reports back through OnRequestRankResult. The panel stays in the loading
			// state until then.
			this._rankBoard.LoadRanking(new RankData.LoadDone(this.OnRequestRankResult));
		}
		else
		{
			// Invoke calls RefreshScroll by name after 0.01 seconds, rather than from inside this
			// call.
			base.Invoke("RefreshScroll", 0.01f);
		}
	}

	public override void OnDisablePanel()
	{
	}

	public void ClearRanking()
	{
		this._rankListView.ClearList(true);
	}

	private void RefreshScroll()
	{
		this._rankListView.OnEnable();
	}

	public void OnRequestRankResult(bool result, List<RankingScore> allScores)
	{
		if (!result)
		{
			this._status.setPopupStatus(PopupStatus.ePopupStatus.SHOW_MESSAGE);
			this._status.setPopupStatusMessage(StringTable.instance.GetItem(StringTable.StringId.UIText_RequestFailed_Ranking));
			// Clearing after a failure leaves the list empty, so the next enable retries the load.
			this.ClearRanking();
		}
		else
		{
			this._status.setPopupStatus(PopupStatus.ePopupStatus.SHOW_LIST);
			this.UpdateRankingUI(allScores);
		}
	}

	public void UpdateRankingUI(List<RankingScore> scores)
	{
		// An empty result shows the not-found message and creates no items.
		if (scores.Count == 0)
		{
			this._status.setPopupStatus(PopupStatus.ePopupStatus.SHOW_MESSAGE);
			this._status.setPopupStatusMessage(StringTable.instance.GetItem(StringTable.StringId.UIText_Not_Found_Ranking));
			return;
		}
		foreach (RankingScore rankingScore in scores)
		{
			RankListItem rankListItem;
			// The player's own entry uses a separate prefab, so it can look different from
			// friends' entries.
			if (rankingScore.isPlayer)
			{
				rankListItem = this._rankListView.CreateItem(this._myRankItemPrefab) as RankListItem;
			}
			else
			{
				rankListItem = this._rankListView.CreateItem(this._friendRankItemPrefab) as RankListItem;
			}
			rankListItem.SetListItem(rankingScore);
		}
		base.Invoke("RefreshScroll", 0.01f);
	}

	/// <summary>
	/// Builds ten sample scores from 20000 down by 1000 each and hands them to the board's test
	/// loader. The fifth (rank 5, 16000) is marked as the player.
	/// </summary>
	private void TEST()
	{
		string playerID = SaveData.GetPlayerID();
		List<RankingScore> list = new List<RankingScore>();
		for (int i = 0; i < 10; i++)
		{
			if (i == 4)
			{
				list.Add(new RankingScore(i + 1, (double)(20000 - i * 1000), playerID, Constants.instance._dummyFriendFace, true, RankingScore.eRankingScoreType._ARCADE_RANKING_BOARD));
			}
			else
			{
				list.Add(new RankingScore(i + 1, (double)(20000 - i * 1000), "twfefwewefwefwefwefwefest-" + i, Constants.instance._dummyFriendFace, false, RankingScore.eRankingScoreType._ARCADE_RANKING_BOARD));
			}
		}
		this._rankBoard.TEST_LoadRanking(list);
	}
}
