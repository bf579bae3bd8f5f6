/*
 * Runs the count while a boxer is down. On entry it decides how long the count lasts and how much
 * HP the boxer will keep, lowers the music and starts a heartbeat sound. Each frame it shows a new
 * count number every second until the leave time, then ends in a knockout or a stand-up. On
 * leaving it applies the target HP, removes the count effect and restores the sound.
 */
using UnityEngine;

public class WaitingState : GameState {
	protected float		_enterTime;
	protected float		_leaveTime;
	
	protected float		_lastUpdatedTime;
	protected int		_count = 1;
	
	protected GameObject	_countEffect = null;
	
	protected Athlete		_downer	= null;
	
	protected float			_startHP;
	protected float			_destHP;
	
	protected float		_bgmVolume;
	/// <summary>
	/// Full count length in seconds; longer recovery counts are capped to it.
	/// </summary>
	private static readonly float COUNT_TIME = 10.0F;
	
	public WaitingState(int ID):
base(ID)
	{
	}
	
	public override void Update() {
		// A downed boxer who is not the player and has zero HP ends the bout at once, without
		// waiting out the count.
		if (_downer.curHP == 0.0F && !GameManager.instance.IsPlayer(_downer)) {
			//Player won the game
			GameManager.instance.OnKnockOut(_downer);
			GameManager.instance.StateInput(GameManager.GameStateID.GAME_WIN);
			return;
		}
		
		if (Time.time >= _leaveTime) {
			// Leave time was pushed to the full ten seconds when the target HP is zero, so a
			// zero-HP player also lands here and loses. The full count is summed as the leave time
			// was, so float rounding at a large game time cannot make it fall short of ten.
			if (_leaveTime >= _enterTime + COUNT_TIME || _downer.curHP == 0.0F) {
				GameManager.instance.OnKnockOut(_downer);
				if (GameManager.instance.IsPlayer(_downer)) {
					GameManager.instance.StateInput(GameManager.GameStateID.GAME_OVER);
				}
				else {
					//Player won the game
					GameManager.instance.StateInput(GameManager.GameStateID.GAME_WIN);
				}
			}
			else {
				StandUp();
			}
		}
		else {
			GameManager.instance.ProcCountDown(_downer, Time.time - _enterTime, _startHP);
			
			UpdateDownCount();
		}
	}
	public override void OnEnterState() {
		base.OnEnterState();
		
		InputManager.instance.inputEnabled = true;
		
		_downer	= GameManager.instance.GetDowner();
		
		// Example: a recovery count of 4 gives unitTime 4, so the curve is read at 0.4. A curve
		// value of 0.5 there would set the target HP to half the current HP, and a negative curve
		// value counts as zero.
		float unitTime = Mathf.Min(GameManager.instance.curGameMode.GetRecoveryCount(_downer), COUNT_TIME);
		AnimationCurve curve = Constants.instance._DownSystem._HealthCurve;
		
		_startHP	= _downer.curHP;
		_destHP		= _downer.curHP * Mathf.Max(0.0F, curve.Evaluate(unitTime / COUNT_TIME));
		
		SoundEffectStart();
		
		// With no HP to keep, the count runs the full ten seconds and ends in a knockout.
		if (_destHP == 0.0F) {
			unitTime = WaitingState.COUNT_TIME;
		}
		
		_enterTime		= Time.time;
		_leaveTime		= _enterTime + unitTime;
		
		// Zeroing the last update time lets the following UpdateDownCount call show count 1 at
		// once, provided the game clock is past one second.
		_lastUpdatedTime	= 0.0F;
		_count				= 1;
		
		UpdateDownCount();

		GameManager.instance.GetOpponent(_downer).PlayAnim("Waiting");
		
		GameManager.instance.enemy.EnableAI(false);
		
		GameManager.instance.player.RageEffectStop();
		GameManager.instance.enemy.RageEffectStop();
	}
	
	protected void SoundEffectStart() {
		// The music volume is saved here so that SoundEffectEnd can restore it when the state is
		// left.
		_bgmVolume = SoundManager.instance._bgmAudioObj.volume;
		SoundManager.instance._bgmAudioObj.volume = 0.2F;
		
		SoundManager.instance.PlaySound("HeartBeat", true);
	}
	
	protected void UpdateSoundEffect() {
		// Pitch rises by 0.1 per count, from 1.1 at count 1 to 2.0 at count 10.
		SoundManager.instance.SetSoundPitch("HeartBeat", 1.0F + _count * 0.1F);
	}
	
	protected void SoundEffectEnd() {
		SoundManager.instance.StopSound("HeartBeat");
		SoundManager.instance.SetSoundPitch("HeartBeat", 1.0F);
		
		SoundManager.instance._bgmAudioObj.volume = _bgmVolume;
	}
	
	protected void StandUp() {
		GameManager.instance.GetOpponent(_downer).Relax(true);
		
		_downer.EnableAI(false);
		
		GameManager.instance.TryToStandUp(_downer);
		
		GameManager.instance.player.RageEffectResume();
		GameManager.instance.enemy.RageEffectResume();
	}
	
	public override void OnLeaveState() {
		// The target HP is applied before ProcDownDamage, which receives the HP the boxer had when
		// the count began.
		_downer.curHP	= _destHP;
		_downer.ProcDownDamage(_startHP);
		
		CommonAction.SafeDestroy(_countEffect);
		_countEffect = null;
		
		SoundEffectEnd();
	}
	
	protected bool UpdateDownCount() {
		// Fires at most once a second and returns true when a new number was shown.
		if (Time.time - _lastUpdatedTime < 1.0F) {
			return false;
		}
		
		UpdateSoundEffect();
		
		CreateCountEffect();
		// The sound index runs from 0 for count 1 up to 9 for count 10.
		SoundManager.instance.PlaySound("DownCount", _count - 1);
		
		_lastUpdatedTime	= Time.time;
		// The count stops at 10, so every later tick shows 10 again and vibrates.
		_count				= Mathf.Clamp(_count + 1, 1, 10);
		
		//vibrations
		switch (_count) {
		case 4:
		case 7:
		case 9:
		case 10:
			CommonAction.Vibrate();
			break;
		}
		
		return true;
	}
	
	protected void CreateCountEffect() {
		GameObject src		= Constants.instance._EffectInGame._CountDown;
		if (null == src) {
			return;
		}
		
		_countEffect	= CommonAction.CreateGameObjectAndAttach(src, Constants.instance.guiCamera);
		if (null == _countEffect) {
			return;
		}
		
		// Every SpriteText under the new effect shows the current count.
		string numCount		= _count.ToString();
		SpriteText[] texts	= _countEffect.GetComponentsInChildren<SpriteText>();
		foreach (SpriteText text in texts) {
			text.Text = numCount;
		}
	}
}
