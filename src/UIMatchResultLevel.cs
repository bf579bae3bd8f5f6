/*
 * Animates the experience bar on the match result screen. Start reads the level and experience
 * ratios from GameManager and queues one bar run, or two with a level up: previous ratio to full,
 * then 0 to the current ratio. Update waits out Delay, dequeues each run, stamps its begin time
 * and lerps ExpBar.Value. The level-up effect shows when the first run ends. When the queue is
 * empty, it invokes OnResultScoreAnimEnd on GUIEventHandler and disables itself, with the scoring
 * sound looping while a run is in progress.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("Updater/Match Result - Level")]
public class UIMatchResultLevel : MonoBehaviour
{
	public class AnimParam
	{
		/// <summary>
		/// Ratios on the bar's 0 to 1 scale; begin is filled in only when the run is dequeued.
		/// </summary>
		public float from;
		public float to;
		public float begin;
		public float duration;
	}
	
	public float Speed = 1.0f;
	public float MaxDuration = 2.0f;
	public float Delay = 0.0f;
	
	protected UIResult_Level _ui;
	protected Queue<AnimParam> _anims = new Queue<AnimParam>();
	protected int curLV = 1;
	protected int prevLV = 1;
	protected bool isLevelUp = false;
	
	void SetLevelText(string str)
	{
		if (_ui.Level == null) return;
		foreach( SpriteText text in _ui.Level )
		{
			text.Text = str;
		}
	}
	
	void Start()
	{
		// If no UIResult_Level exists, Update returns at once and the finish event is never sent.
		_ui = FindObjectOfType(typeof(UIResult_Level)) as UIResult_Level;
		
		isLevelUp = GameManager.instance.isLevelUp;
		curLV = GameManager.instance.curLV;
		prevLV = GameManager.instance.prevLV;
		prevExpRatio = GameManager.instance.prevExpRatio;
		
		if (isLevelUp)
		{
			AnimParam param = new AnimParam();
			param.from = GameManager.instance.prevExpRatio;
			param.to = 1.0f;
			// From 0.4 to 1.0 at Speed 1 lasts 0.6 s; the result is clamped between 0 and
			// MaxDuration.
			param.duration = Mathf.Clamp((param.to-param.from) / Speed, 0.0f, MaxDuration);
			_anims.Enqueue(param);
			
			param = new AnimParam();
			param.from = 0.0f;
			param.to = GameManager.instance.curExpRatio;
			param.duration = Mathf.Clamp((param.to-param.from) / Speed, 0.0f, MaxDuration);
			_anims.Enqueue(param);
		}
		else
		{
			AnimParam param = new AnimParam();
			param.from = GameManager.instance.prevExpRatio;
			param.to = GameManager.instance.curExpRatio;
			param.duration = Mathf.Clamp((param.to-param.from) / Speed, 0.0f, MaxDuration);
			_anims.Enqueue(param);
		}
		
		// level up 여부에 따라 1회 혹은 2회 애니메이션 수행
		_curAnim = null;
		_delayTime = Delay;
	}
	
	protected AnimParam _curAnim;
	protected float _delayTime;
	protected bool _playing = false;
	
	protected GameObject _effectUp;
	protected float prevExpRatio;
	
	void Update()
	{
		if (null == _ui) return;
		if (_delayTime > 0)
		{
			_delayTime = Mathf.Max(0, _delayTime - Time.deltaTime);
			// Counts down only until the delay first reaches zero; after that this branch is
			// skipped.
			if (_delayTime > 0) return;
		}
		
		if (_curAnim == null)
		{
			if (_anims.Count == 0)
			{
				OnFinished();
				return;
			}
			else
			{
				OnNextAnim();
			}
		}
		
		float t;
		// A zero-length run jumps straight to t = 1 and avoids dividing by zero.
		if (_curAnim.duration > 0.0f)
		{
			t = Mathf.Clamp01((Time.time - _curAnim.begin) / _curAnim.duration);
		}
		else
		{
			t = 1.0f;
		}
		
		// On the frame t reaches 1, OnAnimEnd snaps the bar to the target, and the next frame
		// dequeues the following run.
		if (1.0f > t)
		{
			PlayScoringSound(true);
			_ui.ExpBar.Value = Mathf.Lerp(_curAnim.from, _curAnim.to, t);
		}
		else
		{
			OnAnimEnd();
		}
	}
	
	void OnFinished()
	{
		GUIEventHandler.instance.Invoke("OnResultScoreAnimEnd", 0.0f);
		
		PlayScoringSound(false);
		enabled = false;
	}
	
	void PlayScoringSound(bool play)
	{
		if (play == _playing) return;
		
		if (play)
			SoundManager.instance.PlaySound(SoundManager.SCORING_SOUND_NAME, true);
		else
			SoundManager.instance.StopSound(SoundManager.SCORING_SOUND_NAME);
		
		_playing = play;
	}
	
	void OnNextAnim()
	{
		_curAnim = _anims.Dequeue();
		_curAnim.begin = Time.time;
	}
	
	void OnAnimEnd()
	{
		_ui.ExpBar.Value = _curAnim.to;
		// With a level up, the first run ends with the bar full: the level up is shown then, once.
		if (isLevelUp)
		{
			OnLevelUp();
			// Cleared so the second run's end does not repeat the level up.
			isLevelUp = false;
		}
		_curAnim = null;
	}
	
	protected void OnLevelUp()
	{
		SetLevelText(curLV.ToString());

		if (null != _ui.LevelupEffect)
		{
			_ui.LevelupEffect.SetActiveRecursively(true);
		}

		GameManager.eventHandler.OnMatchResultLevelUp();
	}
	
	void OnDisable()
	{
		SoundManager.instance.StopSound(SoundManager.SCORING_SOUND_NAME);	// 에디터 상에서 종료시 반드시 사운드를 멈춰줌.
	}
}
