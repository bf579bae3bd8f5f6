/*
 * Runs a sign board that shows either a mission description or the three ranking rows around the
 * player. SetMissionDesc picks the case: career mode shows or hides the whole object, and other
 * modes show the text or defer a ranking load until OnShowBoard. LoadRanking checks login, clears
 * old rows, shows the loading layout and requests rankings around the player's score.
 * OnLoadRanking narrows the result to three rows, builds RankItem objects and switches the layout.
 * setMissionBoard decides which child objects are active for each state.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class MissionSign : MonoBehaviour 
{
	#region Enum_

	/// <summary>
	/// Each value selects one combination of active objects in setMissionBoard.
	/// </summary>
	private enum MissionSignState
	{
		_SHOW_RANK = 0,
		_SHOW_LOADING = 1,
		_SHOW_LOGIN = 2,
		_SHOW_NORANK = 3,
		_SHOW_UNLOCK = 4,
	}
	
	#endregion

	#region Inspector Variables

	public GameObject  _rankItems;
	public RankData _rankData;
	public UIGrid _rankGrid;
	public SpriteText _missionDesc;
	public GameObjAnimator _missionAni;
	
	public GameObject _rankBoard;
	public GameObject _ExtraBoard;
	
	public GameObject _btnLogin;
	public GameObject _btnTotalRank;

	public GameObject _loading;
	
	#endregion

	#region member variables

	/// <summary>
	/// Set only when a non-career mode has an empty description, and cleared by every
	/// SetMissionDesc call.
	/// </summary>
	protected bool _isLoadRanking = false;
	
	private List<RankingScore> _aroundRankings = new List<RankingScore>();
	#endregion
	
	#region Public Method
	
	/// <summary>
	/// Loads rankings only when SetMissionDesc left the board in the loading state waiting for
	/// them.
	/// </summary>
	private void OnShowBoard()
	{
		if (_isLoadRanking)
		{
			LoadRanking();
		}
	}
	
	public void ShowMissionDesc(bool show)
	{
		// 쓰고 있는 애니메이션 컴포넌트가 있으면 해당 애니메이션 실행~
		if (_missionAni != null)
		{
			_missionAni.SetCurAnimator((show) ? "Show" : "Hide");
		}
	}
	
	public void SetMissionDesc(string desc, GameModeID curMode)
	{
		_isLoadRanking = false;

		// Career mode never loads rankings; an empty description hides the whole object.
		if (curMode == GameModeID.CAREER)
		{
			if (!string.IsNullOrEmpty(desc))
			{
				gameObject.SetActiveRecursively(true);
				_missionDesc.Text = desc;
				ShowMissionDesc(true);
			}
			else
			{
				ShowMissionDesc(false);
				gameObject.SetActiveRecursively(false);
			}
		}
		else
		{
			ShowMissionDesc(true);	
			if (!string.IsNullOrEmpty(desc))
			{
				_missionDesc.Text = desc;
				// A non-empty description in other modes shows just that text, with no rankings or
				// buttons.
				setMissionBoard(MissionSignState._SHOW_UNLOCK);
			}
			else
			{
				// 현재 모드 한정, 
				_isLoadRanking = true;
				setMissionBoard(MissionSignState._SHOW_LOADING);
			}
		}
	}
	
	#endregion
	
	#region Protected Method
	
	protected void LoadRanking()
	{
		// Without an available login, a login prompt is shown instead of the ranking request.
		if (!HSPHelper.Instance.isAvailable())
		{
			_missionDesc.Text = StringTable.instance.GetItem(StringTable.StringId.UIText_Login_Text);
			setMissionBoard(MissionSignState._SHOW_LOGIN);
			return;
		}
		
		// Old rows are destroyed first so a reload does not stack new rows on top of them.
		OnClearRanking();
		setMissionBoard(MissionSignState._SHOW_LOADING);
		_rankData.SetRankScope(HSPRanking.HSPRankingScope._AROUND);
		_rankData.SetRankPeriod(HSPRanking.HSPRankingPeriod.ALLTIME);
		_rankData.LoadRankingAroundScore(OnLoadRanking);
		
	}
	
	protected void RefreshToLine()
	{
		LoadRanking();
	}
	
	private void OnLoadRanking(bool result, List<RankingScore> allScores)
	{
		if (result)
		{
			// Three or fewer scores are shown exactly as received.
			if (allScores.Count <= 3)
			{
				_aroundRankings = allScores;
			}
			else
			{
				_aroundRankings = calculateRankList(allScores);
			}
			
			UpdateRankingUI();
		}
		else
		{
			setMissionBoard(MissionSignState._SHOW_UNLOCK);
			_missionDesc.Text = StringTable.instance.GetItem(StringTable.StringId.UIText_RequestFailed_Ranking);
		}
	}
	
	private List<RankingScore> calculateRankList(List<RankingScore> scores)
	{
		List<RankingScore> rankList = new List<RankingScore>();
		
		for (int i = 0; i < scores.Count; i++)
		{
			if (scores[i].isPlayer)
			{
				// The start index centers the player and keeps three rows: with five scores, the
				// player at index 2 gives start 1 (rows 1 to 3), at 0 gives 0, and at 4 gives 2.
				// With no player entry the list stays empty.
				int start = Mathf.Clamp(i - 1, 0, scores.Count - 3);
				rankList.Add(scores[start]);
				rankList.Add(scores[start + 1]);
				rankList.Add(scores[start + 2]);
				break;
			}
		}
		
		return rankList;
	}
	
	private void OnClearRanking()
	{
		_aroundRankings.Clear();
		
		for (int i = 0; i < _rankGrid.transform.childCount; i++)
		{
			CommonAction.SafeDestroy(_rankGrid.transform.GetChild(i).gameObject);
		}
	}
	
	private void UpdateRankingUI()
	{
		// An empty list, such as one with no player entry, shows the not-found text and the
		// no-rank layout.
		if (_aroundRankings.Count == 0)
		{
			_missionDesc.Text = StringTable.instance.GetItem(StringTable.StringId.UIText_Not_Found_Ranking);
			setMissionBoard(MissionSignState._SHOW_NORANK);
		}
		else
		{
			foreach (RankingScore data in _aroundRankings)
			{
				RankItem rankItem = CommonAction.CreateGameObjectAndAttach(_rankItems, _rankGrid.transform).GetComponent<RankItem>();
				rankItem.setRankItem(data);
			}
			
			setMissionBoard(MissionSignState._SHOW_RANK);
			// Repositioning is deferred through Invoke so the grid lays out the rows just created.
			_rankGrid.Invoke("DoReposition", 0.001f);
		}
	}
	
	#endregion
	
	#region TEST_
	/// <summary>
	/// Builds five fake scores with the player at index 2 and feeds them straight to RankData.
	/// </summary>
	private void TEST_makeRanking()
	{
		OnClearRanking();
		List<RankingScore> rankList = new List<RankingScore>();
		
		for (int i = 0; i < 5; i++)
		{
			if (i == 2)
			{
				rankList.Add(new RankingScore(i, i + 100, "testplayer2", Constants.instance._dummyFriendFace, true, RankingScore.eRankingScoreType._ARCADE_SIGN_BOARD));
			}
			else
			{
				rankList.Add(new RankingScore(i, i + 100, "kjdnqjkwdnqjkwdnkjqwndjkqwndkjest-"  + i, Constants.instance._dummyFriendFace, false, RankingScore.eRankingScoreType._ARCADE_SIGN_BOARD));
			}
		}
		
		_rankData.TEST_LoadRanking(rankList);
	}
	#endregion
	
	#region Utilization

	/// <summary>
	/// LOGIN shows the text, extra board and login button; RANK shows the rank board, extra board
	/// and total-rank button; UNLOCK shows only the text; LOADING shows only the loading object;
	/// NORANK shows the text, extra board and total-rank button.
	/// </summary>
	private void setMissionBoard(MissionSignState state)
	{
		switch (state)
		{
		case MissionSignState._SHOW_LOGIN :
			_loading.SetActiveRecursively(false);
			_missionDesc.gameObject.SetActiveRecursively(true);
			_rankBoard.SetActiveRecursively(false);
			_ExtraBoard.SetActiveRecursively(true);
			
			_btnLogin.SetActiveRecursively(true);
			_btnTotalRank.SetActiveRecursively(false);
			break;
		case MissionSignState._SHOW_RANK :
			_loading.SetActiveRecursively(false);
			_missionDesc.gameObject.SetActiveRecursively(false);
			_rankBoard.SetActiveRecursively(true);
			_ExtraBoard.SetActiveRecursively(true);
			
			_btnLogin.SetActiveRecursively(false);
			_btnTotalRank.SetActiveRecursively(true);
			break;
		case MissionSignState._SHOW_UNLOCK :
			_loading.SetActiveRecursively(false);
			_missionDesc.gameObject.SetActiveRecursively(true);
			_rankBoard.SetActiveRecursively(false);
			_ExtraBoard.SetActiveRecursively(false);
			
			_btnLogin.SetActiveRecursively(false);
			_btnTotalRank.SetActiveRecursively(false);
			break;
		case MissionSignState._SHOW_LOADING :
			_loading.SetActiveRecursively(true);
			_missionDesc.gameObject.SetActiveRecursively(false);
			_rankBoard.SetActiveRecursively(false);
			_ExtraBoard.SetActiveRecursively(false);

			_btnLogin.SetActiveRecursively(false);
			_btnTotalRank.SetActiveRecursively(false);
			break;
		case MissionSignState._SHOW_NORANK :
			_loading.SetActiveRecursively(false);
			_missionDesc.gameObject.SetActiveRecursively(true);
			_rankBoard.SetActiveRecursively(false);
			_ExtraBoard.SetActiveRecursively(true);
			
			_btnLogin.SetActiveRecursively(false);
			_btnTotalRank.SetActiveRecursively(true);
			break;
		}
	}
	
	#endregion
}
