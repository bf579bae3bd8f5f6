/*
 * Base behaviour for a game mode. It disables itself on Awake and exposes virtual hooks that the
 * game manager and UI call through a match: start (with an ad step in the free build), attack,
 * round and turn events, and the post-match result sequence. After a match, ShowGameResult records
 * level-up and unlock flags and queues result UI prefabs, and each OnResultScoreAnimEnd call
 * spawns the next one until the queue is empty. CheckPopupNotice then shows one popup at a time,
 * and each popup's close callback calls CheckPopupNotice again until none is left and the Next
 * button appears. OnGameOver counts consecutive losses, and OnGameStart shows a tip once the count
 * reaches three.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class GameMode : MonoBehaviour
{



	#region EXPORTED_VARIABLES
	/// <summary>
	/// Sound names for crowd reactions played by the Cheer overloads; an empty entry plays nothing.
	/// </summary>
	[System.Serializable] public class CheerSound
	{
		public string hit;
		public string counter;
		public string down;
		public string miss;
	}

	/// <summary>
	/// Objects deactivated with all their children by ShowHideUI; null entries are skipped.
	/// </summary>
	public GameObject[] _Hides;
	public string _BgmOnStart;
	public CheerSound _Cheers;
	#endregion // EXPORTED_VARIABLES

	protected GameModeID _modeID;
	protected bool _showAD = false;

	protected Dictionary<NewAttackResult.eResult, CheerSound> _searchCheers;
	/// <summary>
	/// Consecutive losses: OnGameOver raises it on a loss and zeroes it on a win, and OnGameStart
	/// resets it after showing the loser tip at 3 or more.
	/// </summary>
	protected int _continouslyLooseCount;

	/// <summary>
	/// Spawn-point transforms looked up lazily under Constants.instance.InGameTM by the properties
	/// below and cached here.
	/// </summary>
	protected Transform _cameraTM;
	protected Transform _playerTM;
	protected Transform _enemyTM;

	public string modeName { get { return _modeID.ToString(); } }

	public GameModeID modeID{get{return _modeID;} set{_modeID = value;}}
	public virtual bool IsPlayable()
	{
		return true;
	}
	/// <summary>
	/// The component starts disabled; MenuMode.OnGameStart is one place that enables it.
	/// </summary>
	protected virtual void Awake()
	{
		enabled = false;
	}

	public virtual bool pausable { get { return false; } }

	public virtual bool reportGameResult { get { return false; } }

	public virtual bool hasRound { get { return false; } }

	protected virtual Transform cameraTM
	{
		get
		{
			// The lookup runs only while the cache is null, so a successful search happens once; a
			// failed lookup is retried on the next access.
			if( null == _cameraTM )
				_cameraTM = Constants.instance.InGameTM.FindChild("Camera");
			return _cameraTM;
		}
	}

	protected virtual Transform playerTM
	{
		get
		{
			if( null == _playerTM )
				_playerTM = Constants.instance.InGameTM.FindChild("1P");
			return _playerTM;
		}
	}

	protected virtual Transform enemyTM
	{
		get
		{
			if( null == _enemyTM )
				_enemyTM = Constants.instance.InGameTM.FindChild("2P");
			return _enemyTM;
		}
	}

	/// <summary>
	/// Copies position and rotation from the three spawn transforms onto the main camera, player
	/// and enemy, then turns the two boxers to face each other.
	/// </summary>
	public virtual void ResetTransforms()
	{
		Transform tm = Camera.mainCamera.transform;
		tm.position = cameraTM.position;
		tm.rotation = cameraTM.rotation;

		tm = GameManager.instance.player.transform;
		tm.position = playerTM.position;
		tm.rotation = playerTM.rotation;

		tm = GameManager.instance.enemy.transform;
		tm.position = enemyTM.position;
		tm.rotation = enemyTM.rotation;

		GameManager.instance.LookAtEachOther(true);
	}

	public virtual void PlayBgm()
	{
		if( null == SoundManager.instance || string.IsNullOrEmpty(_BgmOnStart) )
			return;

		SoundManager.instance.PlayBgm(_BgmOnStart);
	}

	/// <summary>
	/// Takes the down animation from the hitter's current attack; with no current attack it returns
	/// an empty string.
	/// </summary>
	public virtual string GetDownAnimName(Athlete hitter)
	{
		AttackAttribute attack = hitter.curAttack;
		if( null != attack )
			return attack.downAnimName;
		return string.Empty;
	}

	public virtual void DoCeremony()
	{
		GameManager.instance.player.Ceremony();
	}

	public virtual void DoProvoke()
	{
		GameManager.instance.player.Provoke();
	}
	public virtual void OnSelected()
	{
	}

	public virtual void OnLeaveMode()
	{
	}
	public virtual void OnSelectEnemy()
	{
	}

	protected bool _isLvUp = false ;
	protected bool _itemUnlocked = false;
	protected bool _firstLvUp = false;

	/// <summary>
	/// By default a round has no time limit.
	/// </summary>
	public virtual float roundTime{ get{ return float.MaxValue; } }
	protected string _roundTextFormat;
	/// <summary>
	/// Minutes are unpadded and seconds are padded to two digits; for example, leftTime 125.7 gives
	/// min = floor(2.095) = 2 and sec = 125 - 120 = 5, shown as "2:05".
	/// </summary>
	public virtual void UpdateRoundTimeText(SpriteText mesh, float leftTime)
	{
		if( null == mesh )
			return;

		int min = Mathf.FloorToInt( leftTime / (60.0f) );
		int sec = Mathf.FloorToInt( leftTime ) - min*60;

		mesh.Text = min.ToString() + ":" + sec.ToString("00");
	}

	public virtual void UpdateRoundText(SpriteText mesh)
	{
		if( null == mesh )
			return;
		// The format is fetched from the string table once and cached, then filled with the
		// current round and the configured round count.
		if( string.IsNullOrEmpty(_roundTextFormat) )
			_roundTextFormat = StringTable.instance.GetItem(StringTable.StringId.InGame_RoundText);

		int cur = GameManager.instance.curRound;
		int max = Constants.instance.roundCount;
		mesh.Text = string.Format(_roundTextFormat, cur.ToString(), max.ToString());
	}

	/// <summary>
	/// In the free build the first call opens the ad panel and sets _showAD; when the ad panel
	/// calls OnMatchStart back by name, that call takes the else branch, clears the flag and starts
	/// the game. The paid build starts the game directly.
	/// </summary>
	public virtual void OnMatchStart()
	{
		// 유료버전이 아닌 경우만 광고시작
		if( false == SaveData.IsPaidApp() && false == _showAD)
		{
			_showAD = true;
			// 광고팝업 후 OnMatchStart 호출됨
			GUIEventHandler.instance._adPanel.Begin( this, "OnMatchStart" );
		}
		else
		{
			_showAD = false;
			GameManager.instance.StartGame();
		}
	}
	
	public virtual void OnGameStart()
	{
		// Pauses the game and opens a tip box whose OK and cancel both unpause through OnTipOff;
		// zeroing the count means the tip returns only after three more losses.
		if(_continouslyLooseCount >= 3  )
		{
			GameManager.instance.Pause(true);
			UIMessageBox.instance.Begin( OnTipOff, OnTipOff, 
			                            StringTable.instance.GetItem(StringTable.StringId.UIText_LooserTip_TITLE),
			                            StringTable.instance.GetItem(StringTable.StringId.UIText_LooserTip_Message), UIMessageBox.MessageType.OK );
			
			_continouslyLooseCount = 0;
		}
	}

	void OnTipOff()
	{
		GameManager.instance.Pause(false);
	}

	public virtual void OnGameWin(){ OnGameOver(); }
	/// <summary>
	/// A loss raises the streak; a win resets it.
	/// </summary>
	public virtual void OnGameOver()
	{
		if( false == GameManager.instance.wonMatch )
			_continouslyLooseCount++;
		else
			_continouslyLooseCount = 0;
	}
	public virtual void OnGameQuit(){}
	public virtual void OnRetryMatch(){}
    
	public virtual void Regen(){}
	public virtual void MatchReward(){}
	public virtual int GetRewardValue(eRewardType type, bool boost){ return 0; }
	public virtual int GetRewardGrade(eRewardType type) { return 0; }
	public virtual bool IsBoosted(eBoosterType type) { return false; }
	public virtual bool IsNeedAI() { return false; }

	/// <summary>
	/// Clears the level-up flags so the next result screen starts without leftover popups.
	/// </summary>
	public virtual void OnResultNext()
	{
		if( null != GarbageCollector.instance )
			GarbageCollector.instance.Collect();

		if( null != GameManager.instance )
			GameManager.instance.EndGame();

		_isLvUp = false;
		_firstLvUp = false;
	}

	/// <summary>
	/// Records the result state before any popup runs. _firstLvUp is true only when the previous
	/// level was 1 and the current level is higher (for example, 1 to 2), and the item unlock is
	/// checked only on a level-up.
	/// </summary>
	public virtual void ShowGameResult()
	{
		_isLvUp = GameManager.instance.isLevelUp;
		_firstLvUp = GameManager.instance.prevLV == 1 && 1 < GameManager.instance.curLV ? true : false;

		if( _isLvUp )
			_itemUnlocked = ShopData.instance.IsItemUnlocked(GameManager.instance.curLV);
		else
			_itemUnlocked = false;

		// reviewed 캐시 갱신
		_reviewed = ! SaveData.IsReviewTime();

        ResetResultPrefabs();


		UIPanelManager.instance.Dismiss();
        // This direct call spawns the first queued prefab, and later prefabs come from further
        // OnResultScoreAnimEnd calls.
        OnResultScoreAnimEnd();
	}
    
	//Result
	protected Queue<GameObject> _ResultPrefabs = new Queue<GameObject>();
	/// <summary>
	/// The queue order is the display order: win or lose flag, result panel, level, earned EXP,
	/// level scoring, gold, analytics. EnqueueResultPrefab drops null prefabs, so any of them may
	/// be absent.
	/// </summary>
	protected virtual void ResetResultPrefabs()
	{
		FightResultUI result = GUIEventHandler.instance._FightResult;
		// 승,패 연출
		GameObject resultFlag = GameManager.instance.wonMatch ? result.win : result.lose;


		// 결과 연출 리셋
		_ResultPrefabs.Clear();
		// 경기 결과
		EnqueueResultPrefab(resultFlag);
		EnqueueResultPrefab(result._ShowResultPanel);
		// 현재 레벨 표시(레벨 등급 표시)
		EnqueueResultPrefab(result.level);
		// 포인트 획득 결과 표시
		EnqueueResultPrefab(result._EarnedEXP);
		// 레벨 적용시 점수 연출
		EnqueueResultPrefab(result._LevelScoring );
		// 획득 골드
		EnqueueResultPrefab(result._EarnedGold);
		EnqueueResultPrefab(result._AnalyticsPlay );
	}

	protected void EnqueueResultPrefab( GameObject prefab )
	{
		if( null == prefab )
			return;
		_ResultPrefabs.Enqueue(prefab);
	}

	public virtual void OnResultScoreAnimEnd()
	{
		// An empty queue ends the prefab sequence and hands over to the popup chain.
		if ( _ResultPrefabs.Count == 0 )
		{
			OnResultScoreFinish();
            return;
		}

		GameObject current = _ResultPrefabs.Dequeue();
        CommonAction.CreateGameObjectAutoAttach(current);
	}


	protected virtual void OnResultScoreFinish()
	{
		// 포인트 표시부분 스킵불가 1초 정도 지연시켜 '아래에 NEXT' 가 표시되지 않도록 한다.
		float delayTime = 1.0f;
		// Invoke finds the method by its string name, so renaming CheckPopupNotice breaks this
		// delayed call.
		Invoke("CheckPopupNotice", delayTime);
	}

	/// <summary>
	/// Shows at most one popup per call, in the order level-up, achievements, unlocks, boost
	/// run-out. Because each popup calls back here when closed, the chain ends only when every
	/// check returns false; the Next button then appears and CheckRankup runs on GameManager's
	/// current mode.
	/// </summary>
	public virtual void CheckPopupNotice()
	{
		if( CheckPopupNoticeLevelup() )
			return;
		if( CheckPopupNoticeAchievements() )
			return;
		if( CheckPopupNoticeUnlock() )
			return;
		if( CheckPopupNoticeBoostEnd() )
			return;

		GUIEventHandler.instance.EndPopup();
		GUIEventHandler.instance.fightResult.ShowNextButton(true);
		GameManager.instance.curGameMode.CheckRankup();
	}

	// 결과: Rank up 시퀀스 시작
	public virtual bool CheckRankup()
	{
		return true;
	}

	/// <summary>
	/// When true, no review prompt is shown; ShowGameResult recomputes it from
	/// SaveData.IsReviewTime.
	/// </summary>
	protected bool _reviewed = true;
	/// <summary>
	/// Returns false with no UI once reviewed. Otherwise it opens a yes/no box, records that the
	/// prompt was shown, and returns true.
	/// </summary>
	public virtual bool CheckPopupNoticeReview()
	{
		if( _reviewed )
			return false;

		string title = StringTable.instance.GetItem(StringTable.StringId.ReviewPopupTitle);
		string message = StringTable.instance.GetItem(StringTable.StringId.ReviewPopupMessage);

		UIMessageBox.instance.Begin(
			OnPopupReviewOK, 
			OnPopupReviewCancel,
			title, message, UIMessageBox.MessageType.YESNO
		);

		SaveData.OnReviewShowed();

		return true;
	}

	/// <summary>
	/// Both answers set _reviewed so the prompt does not open again for this result, and both
	/// resume the popup chain. OK also records the review in SaveData and opens the URL stored at
	/// the settings path.
	/// </summary>
	protected void OnPopupReviewOK()
	{
		_reviewed = true;
		SaveData.OnReviewDone();

		string url = Setting.instance.GetStringValue("/setting/review/url");
		Application.OpenURL(url);

		GUIEventHandler.instance.EndPopup();
		CheckPopupNotice();
	}
	protected void OnPopupReviewCancel()
	{
		_reviewed = true;

		GUIEventHandler.instance.EndPopup();
		CheckPopupNotice();
	}
	
	/// <summary>
	/// Each flag is cleared before returning true, so the next pass moves on. For example, going
	/// from level 1 to 3 shows the status-point message on one pass and the level status popup on
	/// the next.
	/// </summary>
	public virtual bool CheckPopupNoticeLevelup()
	{
		if( _firstLvUp)
		{
			_firstLvUp = false;
			string msg = StringTable.instance.GetItem(StringTable.StringId.Menu_LevelUp_StatusPointDesc);
			UIMessageBox.instance.Begin( CheckPopupNotice, null,
			                            string.Empty, msg,
			                            UIMessageBox.MessageType.OK);
			return true;
		}

		if( _isLvUp )
		{
			_isLvUp = false;
			GUIEventHandler.instance.PopupLevelStatus(this, "CheckPopupNotice");
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Order of checks: a pending league unlock, then one unlocked skill per pass until the skill
	/// manager's queue is empty, then unlocked items once.
	/// </summary>
	public virtual bool CheckPopupNoticeUnlock()
	{
		string league = SaveData.GetNewestLeague();
		if( null != league && 0 < league.Length )
		{			
			// PopupUnlockedLeague stores an empty league name, so this branch fires once per
			// unlock.
			PopupUnlockedLeague();
			return true;
		}

		SkillAttribute skill = GameManager.instance.skillManager.DequeueUnlocked();
		if( null != skill )
		{
			GUIEventHandler.instance.PopupUnlockedSkills(skill, this, "CheckPopupNotice");
			return true;
		}

		if( _itemUnlocked )
		{
			_itemUnlocked = false;
			Debug.Log("Check Unlocked Items");
			GUIEventHandler.instance.PopupUnlockedItems(this, "CheckPopupNotice");
			return true;
		}
		return false;
	}
	
	protected Queue<eBoosterType> _runOutBoost = new Queue<eBoosterType>();
	/// <summary>
	/// Each pass dequeues one run-out boost and shows one message. An INVALID entry returns false
	/// with no popup, which ends this step of the chain even if more entries are queued.
	/// </summary>
	public virtual bool CheckPopupNoticeBoostEnd()
	{
		if( _runOutBoost.Count == 0 )
			return false;

		eBoosterType runout = _runOutBoost.Dequeue();
		if( runout == eBoosterType.INVALID )
			return false;

		string itemName = runout.ToString();

		// StringTable에 등록된 텍스트 시도
		string boostName = string.Format("Item_BoostTypeName_{0}", runout.ToString());
		// Uses a localized name when StringTable.StringId has a member named Item_BoostTypeName_
		// followed by the enum name; otherwise the raw enum name is shown.
		if( Enum.IsDefined(typeof(StringTable.StringId),boostName) )
		{
			StringTable.StringId stringid = (StringTable.StringId)Enum.Parse(typeof(StringTable.StringId), boostName);
			itemName = StringTable.instance.GetItem(stringid);
        }
        
		// Item_Popup_RunOut= {0} power is run out
		string format = StringTable.instance.GetItem(StringTable.StringId.Item_Popup_RunOut);
		string msg = string.Format(format, itemName);

		UIMessageBox.instance.Begin( CheckPopupNotice, null,
		                            string.Empty, msg,
		                            UIMessageBox.MessageType.OK);

		return true;
	}

	/// <summary>
	/// Entries are added to _runOutBoost without clearing it, so they accumulate until
	/// CheckPopupNoticeBoostEnd dequeues them.
	/// </summary>
	protected void CheckBoostRunOut()
	{
        // Walks the boost types from INVALID up to but not including BoostTypeCount; a boost in use with
        // a stored count of zero is queued for the run-out popup.
        for (eBoosterType type = eBoosterType.INVALID; type < eBoosterType.BoostTypeCount; ++type)
        {
			if( false == IsBoosted(type) )
				continue;
			
			if( 0 < SaveData.GetBoostCount(type) )
				continue;

			_runOutBoost.Enqueue(type);
		}
	}
	
	/// <summary>
	/// The chain moves past this step only once the game manager's hasCompleteAchievements turns
	/// false, because the popup calls CheckPopupNotice back.
	/// </summary>
	public virtual bool CheckPopupNoticeAchievements()
	{
		if( GameManager.instance.hasCompleteAchievements )
		{
			GUIEventHandler.instance.PopupAchievementComplete(this, "CheckPopupNotice");
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Does nothing when the GUI handler or its fight result is missing; otherwise it brings in the
	/// next panel and hides the Next button.
	/// </summary>
	public virtual void ShowResultNextPanel()
	{
		if ( null == GUIEventHandler.instance || GUIEventHandler.instance.fightResult == null )
			return;
		UIPanelManager.instance.BringIn(GUIEventHandler.instance.fightResult.nextPanel);
		FightResultUI fightResult = GUIEventHandler.instance.fightResult;
		bool win = GameManager.instance.wonMatch;
		GUIEventHandler.instance.fightResult.ShowNextButton(false);
	}
	
	public virtual void ShowTotalRank(bool show)
	{
	}

	
	/// <summary>
	/// Shows the league's display name, or the raw league key when Constants has no info for it,
	/// then stores an empty league so CheckPopupNoticeUnlock skips this branch next time.
	/// </summary>
	private void PopupUnlockedLeague()
	{
		string league = SaveData.GetNewestLeague();

		string format = StringTable.instance.GetItem(StringTable.StringId.WorldSeries_LeagueUnlocked);
		LeagueInfo info = Constants.instance.GetLeagueInfo(league);
		string name =  (null == info ) ? league : info.displayName;
		string msg = string.Format(format, name);
		UIMessageBox.instance.Begin( CheckPopupNotice, null,
		                            string.Empty, msg,
		                            UIMessageBox.MessageType.OK);
		SaveData.SetNewestLeague(string.Empty);
	}

	public virtual void TryToHit(Athlete hitter)
	{
	}
	
	public virtual void OnAttackBegin(Athlete hitter)
	{
	}
	public virtual void OnAttackEnd(Athlete hitter)
	{
		if( GameManager.instance.CheckGameState(GameManager.GameStateID.MEGA_PUNCH) && hitter.reservedActionCount == 0 )
		{
		}
	}

	/// <summary>
	/// A downed target gets the down cheer whatever the result; otherwise only HIT and COUNTER map
	/// to a sound, and other results play nothing.
	/// </summary>
	protected void Cheer(Athlete hitter, Athlete target, NewAttackResult result)
	{
		string s = string.Empty;
		
		if( target.down )
		{
			s = _Cheers.down;
		}
		else
		{
			switch( result.result )
			{
			case NewAttackResult.eResult.HIT:
				s = _Cheers.hit;
				break;
			case NewAttackResult.eResult.COUNTER:
				s = _Cheers.counter;
				break;
			}
		}

		if( string.IsNullOrEmpty(s) )
			return;

		SoundManager.instance.PlaySound(s);
	}

	/// <summary>
	/// Miss overload: plays the miss cheer, or nothing when it is empty; hitter and target are not
	/// read.
	/// </summary>
	protected void Cheer( Athlete hitter, Athlete target )
	{
		string s = _Cheers.miss;
		if( string.IsNullOrEmpty(s) )
			return;
		SoundManager.instance.PlaySound(s);
	}
	
	public virtual void OnHit(Athlete hitter, Athlete target, NewAttackResult result)
	{
	}
	
	public virtual void OnMiss(Athlete hitter, Athlete target)
	{
	}
	
	public virtual void OnTryToHit(Athlete hitter)
	{
	}

	public virtual void OnTurnEnd( float realtimeTurnEnd )
	{
	}
	public virtual void SkipGameResult()
	{
	}
	public virtual void OnRoundEnd()
	{
	}
	
	public virtual void ContinueTurn( float turnBeginTime )
	{
	}

	public virtual void OnSelectOrder()
	{
	}

	public virtual void OnDown( Athlete target )
	{
		GameManager.eventHandler.OnDown();
	}
	
	public virtual void OnRage( Athlete target )
	{}
	


	public virtual void SaveMatchResult( bool win )
	{        
		// The player is chosen on a win and the enemy on a loss, and that boxer's KO and perfect
		// status are saved. The round is saved as curRound minus one, so curRound 3 stores 2.
		Athlete player  = win ? GameManager.instance.player : GameManager.instance.enemy;
		bool  isByKO = GameManager.instance.DidWinByKO(player);
		int   round  = GameManager.instance.curRound - 1;
		SaveData.SaveMatchResult(modeName, win, isByKO, player.perfect, round);

		// 상대보더이름 추출
		string boxerName = GameManager.instance.enemy.name;

        if (GameManager.theAssociation != null)
        {
            BoxerData data = GameManager.theAssociation.GetBoxer(boxerName);
            if (data != null && data.custom == true)
            {
                boxerName = string.Empty;
            }
        }

	}


	/// <summary>
	/// Hides the button and disables its input together, so a hidden button cannot be pressed.
	/// </summary>
	public virtual void ShowHideRetryButton(UIButton btn, bool hide)
	{
		if( null == btn )
			return;

		btn.Hide(hide);
		btn.controlIsEnabled = !hide;
	}


	public virtual void ShowHideUI()
	{
		foreach( GameObject target in _Hides )
		{
			if( null == target )
				continue;
			target.SetActiveRecursively(false);
		}
	}
    
	public virtual void OnCornerEnd()
	{
		GameManager.instance.ContinueRound();
	}

	public virtual void OnBackButton()
	{
	}
	
	public virtual bool IsHideInGameButtons()
	{
		return false;
	}

	/// <summary>
	/// Delegates to GameManager by default; MenuMode overrides this to return null.
	/// </summary>
	public virtual NewAttackResult CalcAttackResult(Athlete hitter, Athlete target)
	{
		return GameManager.instance.CalcAttackResult(hitter, target);
	}
	
	/// <summary>
	/// Targets in mega punch or with super armor never go groggy; all other cases defer to
	/// GameEventHandler.CheckGroggy.
	/// </summary>
	public virtual bool CheckGroggy(Athlete hitter, Athlete target)
	{
		if( target.megaPunch || target.superArmor )
			return false;

		return GameEventHandler.CheckGroggy(hitter, target);
	}
	
	public virtual bool IsSpecialEventTarget(Athlete boxer)
	{
		return GameManager.instance.IsPlayer(boxer);
	}
	
	/// <summary>
	/// A player loss moves the state to KNOCK_OUT, and an enemy loss moves it to WAITING.
	/// </summary>
	public virtual void TryToCountdown(Athlete loser)
	{
		if( GameManager.instance.IsPlayer(loser) )
		{
			GameManager.instance.StateInput(GameManager.GameStateID.KNOCK_OUT);
		}
		else
		{
			GameManager.instance.StateInput(GameManager.GameStateID.WAITING);
		}
	}
	
	/// <summary>
	/// Picks a recovery curve by the boxer's AI recoveryProbability index, using 0 when there are
	/// no AI stats. An index past the configured curves passes a null curve, and the curve, current
	/// and max HP, and MENTAL upgrade go to CalcRecoveryCount.
	/// </summary>
	public virtual float GetRecoveryCount(Athlete boxer)
	{
		AnimationCurve recoveryProb = null;

		int index = boxer.aiStats == null ? 0 : boxer.aiStats.recoveryProbability;

		if( index < Constants.instance._recoveryProbabilities.Length )
			recoveryProb = Constants.instance._recoveryProbabilities[index]._curve;
		int mental = boxer.upgrades.GetValue(StatUpgradeInfo.Type.MENTAL);
		return GameEventHandler.CalcRecoveryCount(recoveryProb, boxer.curHP, boxer.maxHP, mental);
	}
	
	public virtual void UpdateBoxers()
	{
		Athlete player = GameManager.instance.player;
		Athlete enemy = GameManager.instance.enemy;

		// The boxer with the earlier state event time updates first, and the player goes first on
		// a tie. Both AI updates run after both state updates, player first.
		if( player.GetStateEventTime() <= enemy.GetStateEventTime() )
		{
			player.UpdateState();
			enemy.UpdateState();
		}
		else
		{
			enemy.UpdateState();
			player.UpdateState();
		}
        
		player.UpdateAI();
		enemy.UpdateAI();
	}

	public virtual void UpdateRoundTime()
	{
		GameManager instance = GameManager.instance;
		
		// The round clock stops while either boxer is down.
		if( instance.player.down || instance.enemy.down )
			return;
		
		instance.elapsedRoundTime += Time.deltaTime;
	}

	/// <summary>
	/// Forwards to ShopData.DressUp and passes false for locked whatever the caller gives.
	/// </summary>
	public virtual void DressUp(Athlete boxer, int[] items, string face, bool locked)
	{
		ShopData.instance.DressUp(boxer, items, face, false);
		return;
	}
}
