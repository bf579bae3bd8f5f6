/*
 * Plays a three-stage count-up on a result screen: the score, then the down count, then the gold,
 * each text rising from 0 to its static value. Start zeroes the texts and invokes PlayScoring
 * after startDelay. Each Play* method sets startTime, duration and curState, and Update turns the
 * elapsed fraction into the shown number. When a stage reaches t = 1, its On*End handler stops the
 * looping scoring sound and schedules the next stage 0.5 s later by method name. Finish shows the
 * next button, disables the component and asks the current game mode to check rank-up.
 */
using UnityEngine;

public class UIGravesResult : MonoBehaviour
{
	public UIBtnChangePanel _btnNext;
	public SpriteText scoreText;
	public SpriteText downCountText;
	public SpriteText goldText;
	public GameObject _ScoreNewRecord;
	public GameObject _DownCountNewRecord;

	public float maxDuration = 3f;
	public float scorePerSec = 10;
	public float goldPerSec = 100;

	public float startDelay;
	public string soundScoring;
	public string soundNewRecord;

	/// <summary>
	/// Static inputs read by every stage; prevBest and prevDownBest are compared both with the
	/// counting value and with the saved bests.
	/// </summary>
	static public int downCount;
	static public int prevDownBest;
	static public int prevBest;
	static public int score;
	static public int gold;

	public bool isScoreNewRecord { get { return SaveData.GetGravesBestScore() > prevBest; } }
	public bool isDownCountNewRecord { get { return SaveData.GetGravesBestDownCount() > prevDownBest; } }

	protected enum eState
	{
		INVALID=0,
		SCORE,
		DOWN,
		REWARD
	}

	protected eState curState;
	protected bool playingSound;

	/// <summary>
	/// Both start at MaxValue, so t would clamp to 0 if computed before any stage sets them.
	/// </summary>
	protected float startTime = float.MaxValue;
	protected float duration = float.MaxValue;

	protected int curScore;
	protected int curDown;	
	/// <summary>
	/// One flag serves both the score and the down-count stages, so once the score stage sets it,
	/// the down-count stage skips its own marker and sound.
	/// </summary>
	protected bool isShowNew;

	void Start()
	{
		UpdateScoreText(0);
		UpdateDownCountText(0);
		UpdateRewardText(0);

		// Invoke looks the method up by name, so renaming PlayScoring breaks this call without any
		// compile error.
		Invoke("PlayScoring", startDelay);
	}

	void Awake()
	{
		foreach (var btn in GetComponentsInChildren<UIButton>())
		{
			// Only buttons that already name a method are re-targeted to the shared
			// GUIEventHandler; the others keep their own target.
			if (string.IsNullOrEmpty(btn.methodToInvoke)) continue;
			btn.scriptWithMethodToInvoke = GUIEventHandler.instance;
		}
	}

	void Update()
	{
		// With duration 2 and 1 s elapsed, t = 0.5; curState INVALID between stages leaves the
		// texts untouched.
		float t = Mathf.Clamp01((Time.time - startTime) / duration);
		switch (curState)
		{
		case eState.SCORE:
			UpdateScoreText(t);
			break;
		case eState.DOWN:
			UpdateDownCountText(t);
			break;
		case eState.REWARD:
			UpdateRewardText(t);
			break;
		}
	}

	void UpdateScoreText(float t)
	{
		if (null == scoreText) return;

		// With score 250 and t 0.5, the text shows 125; the new-record marker appears on the first
		// frame this passes prevBest.
		curScore = Mathf.FloorToInt(Mathf.Lerp(0, score, t));

		if (!isShowNew && curScore > prevBest)
		{
			ShowScoreNewRecord(true);

			if (!string.IsNullOrEmpty(soundNewRecord))
				SoundManager.instance.PlaySound(soundNewRecord);

			isShowNew = true;
		}

		scoreText.Text = curScore.ToString();

		// OnScoringEnd sets curState to INVALID, so this end call fires only once per stage.
		if (t >= 1) OnScoringEnd();	
	}	

	void UpdateDownCountText(float t)
	{
		if (null == downCountText) return;

		curDown = Mathf.FloorToInt(Mathf.Lerp(0, downCount, t));

		if (!isShowNew && curDown > prevDownBest)
		{
			ShowDownCountNewRecord(true);

			if (!string.IsNullOrEmpty(soundNewRecord))
				SoundManager.instance.PlaySound(soundNewRecord);

			isShowNew = true;
		}

		downCountText.Text = curDown.ToString();

		if (t >= 1) OnDownCountScoringEnd();
	}	

	void UpdateRewardText(float t)
	{
		if (null == goldText) return;

		var txt = Mathf.FloorToInt(Mathf.Lerp(0, gold, t)).ToString();
		goldText.Text = txt;

		if (t >= 1) OnRewardingEnd();
	}

	void Finish()
	{
		PlaySound(false);
		CommonAction.Show(_btnNext.transform, true);
		enabled = false;
		GameManager.instance.curGameMode.CheckRankup();
	}

	void PlaySound(bool play)
	{
		// Returns early when the sound is already in the requested state or no sound name is set,
		// so repeated stop calls are harmless.
		if (playingSound == play || string.IsNullOrEmpty(soundScoring))
			return;

		if (play)
			SoundManager.instance.PlaySound(soundScoring, true);
		else
			SoundManager.instance.StopSound(soundScoring);

		playingSound = play;
	}

	void PlayScoring()
	{
		// A zero score skips counting and goes straight to the next stage; the text keeps the 0
		// set in Start.
		if (score == 0)
		{
			OnScoringEnd();
			return;
		}

		startTime = Time.time;
		// The integer score is divided by a float: 25 points at 10 per second gives 2.5 s, while
		// 100 points gives 10 s, capped at maxDuration 3.
		duration = Mathf.Min(score / scorePerSec, maxDuration);

		curState = eState.SCORE;

		PlaySound(true);
	}

	void PlayDownCountScoring()
	{
		if (downCount == 0)
		{
			OnDownCountScoringEnd();
			return;
		}

		startTime = Time.time;
		// The down count uses the same scorePerSec rate as the score.
		duration = Mathf.Min(downCount / scorePerSec, maxDuration);

		curState = eState.DOWN;

		PlaySound(true);
	}	

	void PlayRewarding()
	{
		if (gold == 0)
		{
			OnRewardingEnd();
			return;
		}

		startTime = Time.time;
		// 150 gold at goldPerSec 100 gives 1.5 s.
		duration = Mathf.Min(gold / goldPerSec, maxDuration);

		curState = eState.REWARD;

		PlaySound(true);
	}

	void ShowScoreNewRecord(bool show)
	{
		if (null == _ScoreNewRecord) return;
		_ScoreNewRecord.SetActiveRecursively(show);
	}

	void ShowDownCountNewRecord(bool show)
	{
		if (null == _DownCountNewRecord) return;
		_DownCountNewRecord.SetActiveRecursively(show);
	}	

	private void OnEnable()
	{
		// Markers and the next button stay hidden until the count reaches them; Finish shows the
		// button again.
		ShowScoreNewRecord(false);
		ShowDownCountNewRecord(false);

		CommonAction.Show(_btnNext.transform, false);
	}

	private void OnScoringEnd()
	{
		PlaySound(false);

		curState = eState.INVALID;
		// The 0.5 s pause separates the stages; the next stage is also called by name.
		Invoke("PlayDownCountScoring", 0.5f);
	}

	private void OnDownCountScoringEnd()
	{
		PlaySound(false);

		curState = eState.INVALID;
		Invoke("PlayRewarding", 0.5f);
	}

	private void OnRewardingEnd()
	{
		Finish();
	}

	private void OnGameCenterButton()
	{
	}

	private void OnResultNext()
	{
		GUIEventHandler.instance.OnResultNext();
	}
}
