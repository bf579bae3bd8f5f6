/*
 * Loads leaderboard rows from the HSP ranking service through a chain of listener callbacks. An
 * entry method subscribes to HSPListener events, arms a timeout and requests the board.
 * OnLoadRanking stores the reset time and queries scores, OnQueryScore picks the rows and requests
 * profiles, and OnLoadProfile hands the rows to the caller's LoadDone. _rankType, set by the entry
 * method, picks the branch at each step. A chain ends through returnResult or Timeout, which
 * unsubscribe and cancel the timer. The player's grade is also cached per ranking factor so
 * calcRankup can tell when it improved.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class RankData : MonoBehaviour
{
	/// <summary>
	/// Receives false with null on failure or timeout; on success the list may be empty, and for
	/// the previous-season request it is null.
	/// </summary>
	public delegate void LoadDone(bool result, List<RankingScore> allScores);

	/// <summary>
	/// Says which request is in flight; set by the entry methods and read by every later callback.
	/// </summary>
	private RankType _rankType;
	/// <summary>
	/// Only one caller is served at a time: a new load overwrites the previous callback, and
	/// Timeout and LoadPreviousRanking clear it so late replies report to no one.
	/// </summary>
	private RankData.LoadDone onLoadComplete;
	
	public int _rankingFactor;
	private DateTime _resetTime;
	protected List<RankingScore> _listScore;
	public HSPRanking.HSPRankingScope _scope;
	public HSPRanking.HSPRankingPeriod _period;
	
	public int _rankShowCount;
	protected RankingScore.eRankingScoreType _scoreType;

	protected HSPRanking curRankingBoard;
	
	private enum RankType
	{
		ALL_RANKING = 0,
		AROUND_RANKING = 1,
		PREVIOUS_RANKING = 2
	};

	public int RankingFactor{ get{ return _rankingFactor;} set{ _rankingFactor = value;} }
	public DateTime ResetTime{ get{ return _resetTime.ToUniversalTime();} }


	public override string ToString()
	{
		return string.Format("RankingFactor {0}, Period {1}, Scope {2}", _rankingFactor, _period, _scope);
	}

	/// <summary>
	/// Every query asks for page 1; the around-score query fetches up to 200 rows, and the player's
	/// own row is searched for among them.
	/// </summary>
	private const int USE_PAGECUR = 1;
	private const int USE_REGACY_COUNT_MAX = 200;

	protected float timeout_sec = 10.0f;
	/// <summary>
	/// Indexed by _rankingFactor, so a factor of 24 or more throws. A slot holds the player's last
	/// known grade.
	/// </summary>
	protected int[] myRankingCache = new int[24];

	/// <summary>
	/// Unsubscribing and cancelling the timer here means replies that arrive after the object is
	/// disabled go unhandled.
	/// </summary>
	private void OnDisable(){
		ReleaseTimeout();
	}


	public void SetRankPeriod(HSPRanking.HSPRankingPeriod period)
	{
		_period = period;
	}

	public void SetRankScope(HSPRanking.HSPRankingScope scope)
	{
		_scope = scope;
	}

	/// <summary>
	/// RefreshTimeout subscribes the listeners before the request goes out, so the reply cannot
	/// arrive unheard. The PubMode factor uses the zombie board score type, and any other factor
	/// uses the arcade board.
	/// </summary>
	public void LoadRanking(RankData.LoadDone func)
	{
		RefreshTimeout();
		
		onLoadComplete = func;
		_rankType = RankType.ALL_RANKING;
		if (_rankingFactor == PubMode.PUBMODE_RANK_FACTOR)
			_scoreType = RankingScore.eRankingScoreType._ZOMBIE_RANKING_BOARD;
		else
			_scoreType = RankingScore.eRankingScoreType._ARCADE_RANKING_BOARD;

		HSPHelper.Instance.LoadRanking( _rankingFactor );
	}

	/// <summary>
	/// Always uses the sign-board score type, whatever the factor.
	/// </summary>
	public void LoadRankingAroundScore(RankData.LoadDone func)
	{
		RefreshTimeout();

		onLoadComplete = func;
		_scoreType = RankingScore.eRankingScoreType._ARCADE_SIGN_BOARD;
		_rankType = RankType.AROUND_RANKING;

		HSPHelper.Instance.LoadRanking( _rankingFactor );
	}

	public void LoadPreviousRanking()
	{
		// No timeout is set for the previous season, but listeners are added directly because
		// there is no callback to report to; the reply's end removes them.
		ReleaseTimeout();
		AddListener();
		
		onLoadComplete = null;
		_rankType = RankType.PREVIOUS_RANKING;

		HSPHelper.Instance.LoadRanking( _rankingFactor );
	}

	/// <summary>
	/// First step of the chain. Except for the previous-season request, it keeps the board, stores
	/// its reset date, notifies the current panel and, for the PubMode factor, saves the reset time
	/// only when it is later than the saved one (CompareTo &gt; 0). It then queries the rows for
	/// the request type.
	/// </summary>
	private void OnLoadRanking(HSPRanking ranking, HSPResult result)
	{
		if(!HSPHelper.isAvailableResult(result)){
			returnResult(false, null);
			return;
		}
		if(_rankType != RankType.PREVIOUS_RANKING){
			curRankingBoard = ranking;
			_resetTime = ranking.GetResetDate(_period);
			GUIEventHandler.instance.BroadcastMessageToCurrentPanel("OnRankResetLoaded");
			
			if(_rankingFactor == PubMode.PUBMODE_RANK_FACTOR && _resetTime.CompareTo(SaveData.GetZombieResetTime()) > 0)
				SaveData.SaveZombieResetTime(_resetTime);
		}

		switch(_rankType)
		{
		case RankType.ALL_RANKING:
			ranking.QueryScoresByScope(_scope, _period, USE_PAGECUR, _rankShowCount, HSPListener.Instance);
			break;
		case RankType.AROUND_RANKING:
			// The around-score query ignores _period and always reads all-time scores.
			ranking.QueryScoresByScope(_scope, HSPRanking.HSPRankingPeriod.ALLTIME, USE_PAGECUR, USE_REGACY_COUNT_MAX, HSPListener.Instance);
			break;
		case RankType.PREVIOUS_RANKING:
			ranking.QueryPreviousScoresByScope(_scope, _period, USE_PAGECUR, 1, HSPListener.Instance);			
			break;
		}
	}

	private void RefreshGravesBestScore(double score)
	{
		if(_rankingFactor == PubMode.PUBMODE_RANK_FACTOR)
		{
			SaveData.SetGravesBestScore((int)score);
		}
	}

	/// <summary>
	/// Listeners are released before the callback runs, so a callback that starts a new load gets
	/// fresh listeners and a fresh timer.
	/// </summary>
	private void returnResult(bool result, List<RankingScore> data)
	{
		ReleaseTimeout();
		if(onLoadComplete != null)
			onLoadComplete(result, data);
	}

	/// <summary>
	/// Out-of-range indexes end the copy through the swallowed exception. Example: with 7 scores,
	/// index 4 and count 5, only items 4, 5 and 6 are returned.
	/// </summary>
	private List<HSPScore> SafeGetRange(List<HSPScore> scores, int index, int count)
	{
		var retList = new List<HSPScore>();
		try{
			for(int i = index; i < index + count; i++)
			{
				retList.Add(scores[i]);
			}
		}
		catch (Exception){
		} 
		return retList;
	}

	/// <summary>
	/// Second step. Failure and any exception while building rows report false. Success ends the
	/// chain with an empty list when no rows qualify; otherwise it requests profiles for the chosen
	/// rows.
	/// </summary>
	private void OnQueryScore(HSPScore myScore, List<HSPScore> scores, HSPResult result)
	{
		if( !HSPHelper.isAvailableResult(result)){
			returnResult(false, null);
			return;
		}

		try{
			if(_rankType == RankType.PREVIOUS_RANKING)
			{
				// For the previous season, only the player's grade matters: it is saved as the
				// zombie award and the chain ends with a null list.
				SaveData.SaveZombieAward(myScore.GetGrade());
				returnResult(true, null);
			}
			else
			{
				// The grade is cached only for all-time boards with a waiting caller, which is the
				// baseline calcRankup compares against.
				if(onLoadComplete != null && _period == HSPRanking.HSPRankingPeriod.ALLTIME)
				{
					RefreshGravesBestScore(myScore.GetScore());
					myRankingCache[_rankingFactor] = myScore.GetGrade();
				}
				if(scores.Count == 0)
				{
					returnResult(true, new List<RankingScore>());
					return;
				}
				
				var memberNos = new List<long>();
				
				List<HSPScore> targetScore = null;
				switch(_rankType)
				{
				case RankType.ALL_RANKING:
					targetScore = scores;
					break;
				case RankType.AROUND_RANKING:
					// Window around the player. Example: player at index 10 of 200 gives rows 8 to
					// 12; at index 1, rows 0 to 4; at index 198 of 200, rows 196 to 199. A missing
					// player, or a score or grade of 0, returns an empty list.
					int myIndex = scores.FindIndex(o => o.GetMemberNo().Equals(myScore.GetMemberNo()));
					if(myIndex == -1 || myScore.GetScore() == 0 ||myScore.GetGrade()==0)
					{
						returnResult(true, new List<RankingScore>());
						return;
					}
					targetScore = SafeGetRange(scores, Mathf.Max(myIndex - 2, 0), Mathf.Min( scores.Count , 5));
					break;
				}
				
				// Rows start with empty PHUserData, which OnLoadProfile fills. _listScore is kept
				// afterward for calcRankup.
				_listScore = new List<RankingScore>(targetScore.Count);
				foreach(var score in targetScore)
				{
					memberNos.Add(score.GetMemberNo());
					_listScore.Add(new RankingScore(score, new PHUserData(), _scoreType));
				}
				HSPHelper.Instance.requestProfile(memberNos);
			} 
		} catch (Exception){
			returnResult(false, null);	
		}

	}
	
	/// <summary>
	/// Profiles are matched to _listScore rows by position. Downloads run as coroutines, and the
	/// list is returned before they finish.
	/// </summary>
	private void OnLoadProfile(List<HSPProfile> profiles, HSPResult result)
	{
		if(profiles==null || result == null)
		{
			returnResult(false, null);
			return;
		}

		int i = 0;
		if(result.IsSuccess()){
			foreach(var p in profiles)
			{
				StartCoroutine(_listScore[i]._userData.DownloadProfile( p ));
				++i;
			}
			returnResult(true, _listScore);
		}else{
			returnResult(false, null);
		} 
	}

	public void calcZombieAward(int rank)
	{
		if(_rankingFactor != PubMode.PUBMODE_RANK_FACTOR)
			return;
		SaveData.SaveZombieAward(rank);
	}

	/// <summary>
	/// Shows the rank-up popup when the player's grade is better (smaller) than the cached one,
	/// then caches the grade just reached so it fires only once for it.
	/// </summary>
	public void calcRankup(double score)
	{
		RankingScore myData= null;
		RankingScore nextData = null;
		
		if(_listScore==null)
			return;
		
		try{
			int curRank = _listScore.FindIndex(o => o.score<score);
			for (int i = 0; i < _listScore.Count; i++) {
				if(_listScore[i].isPlayer){
					myData = _listScore[i];
					// The row after the player's is the one passed; on the last row there is none.
					if(i + 1 < _listScore.Count)
						nextData = _listScore[i+1];
					break;
				}
			}
			
			// The popup needs a row after the player's and a grade smaller than the cached one. If
			// the player has no row, myData is null, the next line throws, the exception is
			// swallowed and the cache keeps its value.
			if(nextData != null && myData._rankData.GetGrade() < myRankingCache[_rankingFactor])
			{
				var popup = GUIEventHandler.instance.GetRuntimePanel("Panel_Popup_Rankup") as UIPopupRankup;
				
				popup.Begin(myData, nextData);
			}
			myRankingCache[_rankingFactor] = myData._rankData.GetGrade();
		} catch (Exception){}
	}
	
	/// <summary>
	/// The handlers go on static events, so a second AddListener without RemoveListener in between
	/// would handle every reply twice.
	/// </summary>
	public void AddListener()
	{
		HSPListener.onLoadRanking += new HSPListener.LoadRankingHandler(OnLoadRanking);
		HSPListener.onQueryScore += new HSPListener.QueryScoreHandler(OnQueryScore);
		HSPListener.onLoadProfile += new HSPListener.LoadProfileHandler(OnLoadProfile);
	}
	
	public void RemoveListener()
	{
		// Removing works with a new delegate because delegates to the same method and instance
		// compare equal.
		HSPListener.onLoadRanking -= new HSPListener.LoadRankingHandler(OnLoadRanking);
		HSPListener.onQueryScore -= new HSPListener.QueryScoreHandler(OnQueryScore);
		HSPListener.onLoadProfile -= new HSPListener.LoadProfileHandler(OnLoadProfile);
	}

	/// <summary>
	/// Hands a supplied list straight to the caller without calling the service. The around case
	/// caches 9999 so any real grade counts as a rank-up.
	/// </summary>
	public void TEST_LoadRanking(List<RankingScore> rankings)
	{
		ReleaseTimeout();
		switch(_rankType)
		{
		case RankType.ALL_RANKING:
			_listScore = new List<RankingScore>();
			_listScore = rankings;
			if(onLoadComplete != null)
				onLoadComplete(true, _listScore);
			break;
		case RankType.AROUND_RANKING:
			_listScore = new List<RankingScore>();
			_listScore = rankings;
			myRankingCache[_rankingFactor] = 9999;	
			if(onLoadComplete != null)
				onLoadComplete(true, _listScore);
			break;
		}
	}

	#region time out
	/// <summary>
	/// Releasing first keeps listeners from doubling and stops an earlier timer from firing into
	/// the new request.
	/// </summary>
	protected void RefreshTimeout()
	{
		ReleaseTimeout();
		SetTimeout();
	}
	
	protected void SetTimeout()
	{
		AddListener();
		Invoke("Timeout", timeout_sec);
	}
	
	protected void ReleaseTimeout()
	{
		RemoveListener();
		CancelInvoke("Timeout");
	}
	/// <summary>
	/// Reports failure once, then clears the callback so a reply that arrives later is not reported
	/// again.
	/// </summary>
	protected void Timeout()
	{
		if(onLoadComplete != null)
			onLoadComplete(false, null);
		onLoadComplete = null;
		ReleaseTimeout();
	}
	#endregion
}
