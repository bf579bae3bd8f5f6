/*
 * Drives a status panel with, for each stat, three stacked bars (level, training and item totals)
 * and a total text. Awake finds each stat's child by name and, inside it, the Data text and the
 * LV, Training and Item bars. Refresh builds the three layers from save data and starts each bar
 * animating toward its target. Update then advances all bars each frame until the longest
 * animation ends and the scoring sound is stopped.
 */
using UnityEngine;
/// <summary>
/// Animates status bars and totals in Status panel
/// </summary>
[AddComponentMenu("Updater/Status")]
public class UIStatusUpdater : MonoBehaviour
{
	#region SUBCLASS
	/// <summary>
	/// Moves one UIProgressBar's Value from _from to _to over _duration seconds, counted from
	/// _beginTime. It only moves while its owner calls Update each frame.
	/// </summary>
	public class ProgressBarAnimator
	{
		protected UIProgressBar _bar;

        protected float _from;
        protected float _to;
        protected float _beginTime;
        protected float _duration;

        public ProgressBarAnimator(UIProgressBar bar)
		{
			_bar = bar;

            _from = 0f;
            _to = 1f;
            _beginTime = 0f;
            _duration = 0f;
		}
        
        /// <summary>
        /// Jumps the bar to from at once and then animates to to.
        /// </summary>
        public void Start(float from, float to, float duration)
        {
            _from = from;
            _to = to;
            _beginTime = Time.time;
            _duration = duration;
            
            // This overload jumps the bar to from immediately. The two-argument overload below
            // starts from whatever value the bar currently shows.
            _bar.Value = _from;
        }

        public void Start(float to, float duration)
        {
            _from = _bar.Value;
            _to = to;
            _beginTime = Time.time;
            _duration = duration;
        }
        
        public float Value
        {
            // The getter reports 0 when there is no bar, and the setter ignores writes in that
            // case.
            get { return _bar != null ? _bar.Value : 0f; }
            set { if (_bar != null) _bar.Value = value; }
        }

		public void Update()
        {
            // Once the bar holds the target value exactly, further frames do nothing.
            if (_bar.Value == _to)
                return;
            
			// Example: from 0.2 to 0.8 over 2 s, after 0.5 s t is 0.25 and the bar shows 0.2 + 0.6
			// × 0.25 = 0.35.
			float t = Mathf.Clamp01((Time.time - _beginTime) / _duration);
            _bar.Value = Mathf.Lerp(_from, _to, t);
		}
	}

	#endregion

	/// <summary>
	/// Set in Start. OnEnable checks it, so the first enable, which runs before Start, neither
	/// resets nor refreshes.
	/// </summary>
	protected bool m_started = false;

	protected ProgressBarAnimator[] _barBase;
	protected ProgressBarAnimator[] _barTraining;
	protected ProgressBarAnimator[] _barItem;
	protected TextMesh[] _txtTotal;
	protected SpriteText[] _spriteTotal;

	/// <summary>
	/// Animation speed in stat points per second. A bar takes the point change divided by this,
	/// capped at _MaxDuration.
	/// </summary>
	public float _Speed = 10f;
	public float _MaxDuration = 2f;

	protected float _endTime;
	protected bool _animating = false;

	public bool resetOnEnable = true;
	public bool refreshOnEnable = true;

	/// <summary>
	/// Sets every bar and total text to zero at once, without animation, skipping empty slots.
	/// </summary>
	public void Reset()
	{
		foreach (ProgressBarAnimator b in _barBase)
		{
			if (b == null)
				continue;

			b.Value = 0f;
		}

		foreach (ProgressBarAnimator b in _barTraining)
		{
			if (b == null)
				continue;

			b.Value = 0f;
		}

		foreach (ProgressBarAnimator b in _barItem)
		{
			if (b == null)
				continue;

			b.Value = 0f;
		}

		foreach (TextMesh t in _txtTotal)
		{
			if (null == t)
				continue;

			t.text = 0.ToString();
		}

		foreach (SpriteText t in _spriteTotal)
		{
			if (null == t)
				continue;

			t.Text = 0.ToString();
		}		
	}
	#region ADMIN
	public void Refresh()
	{
		// Add changes training in place, so after the two Adds it holds upgrade + level + friend
		// power.
		StatUpgradeInfo lv = SaveData.GetLevelStatus();
		StatUpgradeInfo training = SaveData.GetUpgrade();
		StatUpgradeInfo friend = SaveData.GetFriendPower();
		// Training Level + Character Level Point
		training.Add(lv);
		// Training Level + Character Level + FriendPower.
		training.Add(friend);
		// The clone lets the item effects apply to a separate copy, so the training layer passed
		// below excludes them.
		StatUpgradeInfo item = training.Clone();
		ShopData.ApplyItemEffect(item, SaveData.GetWearingItems());
		Refresh(lv, training, item);
	}

	public void RefreshImmediately()
	{
		StatUpgradeInfo lv = SaveData.GetLevelStatus();
		StatUpgradeInfo training = SaveData.GetUpgrade();
		StatUpgradeInfo friend = SaveData.GetFriendPower();
		// Training Level + Character Level Point
		training.Add(lv);
		// Training Level + Character Level + FriendPower.
		training.Add(friend);
		StatUpgradeInfo item = training.Clone();
		ShopData.ApplyItemEffect(item, SaveData.GetWearingItems());
		RefreshImmediately(lv, training, item);
	}

	/// <summary>
	/// Sets every layer directly, as a fraction of _statusPointMax; with a max of 100, a level
	/// value of 30 gives 0.3. Unlike Reset, it does no null checks, so every stat must have LV,
	/// Training and Item bars.
	/// </summary>
	public void RefreshImmediately(StatUpgradeInfo level, StatUpgradeInfo training, StatUpgradeInfo item)
	{
		float max = Constants.instance._statusPointMax;
		
		for (int i = 0, count = (int)StatUpgradeInfo.Type.TOTAL_COUNT; i < count; ++i)
		{
			StatUpgradeInfo.Type type = (StatUpgradeInfo.Type)(i);

			int total = item.GetValue(type);
			_barBase[i].Value = level.GetValue(type) / max;
			_barTraining[i].Value = training.GetValue(type) / max;
            _barItem[i].Value = total / max;

			if (null != _txtTotal[i])
				_txtTotal[i].text = total.ToString();
			if (null != _spriteTotal[i])
				_spriteTotal[i].Text = total.ToString();
		}
	}

	/// <summary>
	/// A null level or training leaves that layer's bars untouched, but item is always required.
	/// Example: Speed 10 and max 100, with a bar at 0.2 (20 points) and target 50, gives a delta of
	/// 30, which takes 3 s and is capped to 2 s. The panel's duration is the longest time among all
	/// bars.
	/// </summary>
	public void Refresh(StatUpgradeInfo level, StatUpgradeInfo training, StatUpgradeInfo item)
	{
		float duration = 0f;

		float max = Constants.instance._statusPointMax;

		for (int i=0, count=(int)StatUpgradeInfo.Type.TOTAL_COUNT; i < count; ++i)
		{
			StatUpgradeInfo.Type type = (StatUpgradeInfo.Type)(i);

			float total = item.GetValue(type);

			float delta = 0f;
			float time = 0f;

			if (level != null)
			{
				float target = level.GetValue(type);
				// Converts the bar's current fraction back into points so the delta is measured in
				// the same units as _Speed.
				delta = Mathf.Abs(target - _barBase[i].Value * max);

				time = Mathf.Min(_MaxDuration, delta / _Speed);
				duration = Mathf.Max(time, duration);

				_barBase[i].Start(target / max, time);
			}

			if (training != null)
			{
				float target = training.GetValue(type);
				delta = Mathf.Abs(target - _barTraining[i].Value * max);

				time = Mathf.Min(_MaxDuration, delta / _Speed);
				duration = Mathf.Max(time, duration);

				_barTraining[i].Start(target / max, time);
			}

            delta = Mathf.Abs(total - _barItem[i].Value * max);
			time = Mathf.Min(_MaxDuration, delta / _Speed);
			duration = Mathf.Max(time, duration);

			_barItem[i].Start(total / max, time);

			// The total text jumps straight to the final value, truncated to an int, while the
			// bars are still animating.
			if (null != _txtTotal[i])
				_txtTotal[i].text=(((int)total).ToString());
			if (null != _spriteTotal[i])
				_spriteTotal[i].Text=(((int)total).ToString());
		}

		// When no bar has anything to move, duration stays 0, so the scoring sound is stopped
		// instead of started and Update does nothing.
		_animating = (duration > 0f ? true : false);
		_endTime = Time.time + duration;

        if (_animating)
        {
            SoundManager.instance.PlaySound(SoundManager.SCORING_SOUND_NAME, true);
        }
        else
        {
            SoundManager.instance.StopSound(SoundManager.SCORING_SOUND_NAME);
        }
	}

	void OnEnable()
	{
		if (false == m_started)
			return;

		// Resetting first makes the following Refresh animate each bar up from zero instead of
		// from its old value.
		if (resetOnEnable)
			Reset();

		if(refreshOnEnable)
			Refresh();
	}

	void OnDisable()
	{
		// Checks the sound manager instance before stopping the sound.
		if(null != SoundManager.instance)
			SoundManager.instance.StopSound(SoundManager.SCORING_SOUND_NAME);
	}
	#endregion

	void Awake()
	{
		// Each per-stat array is indexed by the stat's Type value, so the arrays line up with
		// StatUpgradeInfo.Type.
		int count = (int)StatUpgradeInfo.Type.TOTAL_COUNT;
		_barBase = new ProgressBarAnimator[count];
		_barTraining = new ProgressBarAnimator[count];
		_barItem = new ProgressBarAnimator[count];
		_txtTotal = new TextMesh[count];
		_spriteTotal = new SpriteText[count];

		Transform parent = transform;
		// Name tests run in else-if order, so a child whose name contains several keywords is used
		// only for the first one, for example Health before Jab.
		for (int i = 0; i < parent.GetChildCount(); ++i)
		{
			Transform child = parent.GetChild(i);
			if (child.name.Contains("Health"))
			{
				Init(child, (int)StatUpgradeInfo.Type.HEALTH);
			}
			else if (child.name.Contains("Jab"))
			{
				Init(child, (int)StatUpgradeInfo.Type.JAB);
			}
			else if (child.name.Contains("Hook"))
			{
				Init(child, (int)StatUpgradeInfo.Type.HOOK);
			}
			else if (child.name.Contains("Uppercut"))
			{
				Init(child, (int)StatUpgradeInfo.Type.UPPERCUT);
			}
			else if (child.name.Contains("Mental"))
			{
				Init(child, (int)StatUpgradeInfo.Type.MENTAL);
			}
		}
	}

	void Start()
	{
		if (m_started == true)
			return;

		m_started = true;
	}
	
	/// <summary>
	/// Fills one stat's slots from its children. Each slot keeps the first component found, and a
	/// Data child may provide a TextMesh, a SpriteText, or both.
	/// </summary>
	void Init(Transform parent, int index)
	{
		for (int i = 0; i < parent.GetChildCount(); ++i)
		{
			Transform child = parent.GetChild(i);
			if (child.name.Contains("Data"))
			{
				if (null == _txtTotal[index])
					_txtTotal[index] = child.GetComponent<TextMesh>();
				if (null == _spriteTotal[index])
					_spriteTotal[index] = child.GetComponent<SpriteText>();
			}
			else if (child.name.Contains("LV"))
			{
				if (_barBase[index] == null)
				{
					_barBase[index] = new ProgressBarAnimator(child.GetComponent<UIProgressBar>());
				}
			}
			else if (child.name.Contains("Training"))
			{
				if (_barTraining[index] == null)
				{
					_barTraining[index] = new ProgressBarAnimator(child.GetComponent<UIProgressBar>());
				}
			}
			else if (child.name.Contains("Item"))
			{
				if (_barItem[index] == null)
				{
					_barItem[index] = new ProgressBarAnimator(child.GetComponent<UIProgressBar>());
				}
			}
		}
	}

	void Update()
	{
		if (_animating == true)
		{
			UpdateProgressBar(_barBase);
			UpdateProgressBar(_barTraining);
			UpdateProgressBar(_barItem);

			// Bars advance before this check, and every bar's time is at most the overall
			// duration, so by the frame that reaches _endTime each bar has landed on its target.
			if (Time.time >= _endTime)
			{
                SoundManager.instance.StopSound(SoundManager.SCORING_SOUND_NAME);
				_animating = false;
			}
		}
	}

	private void UpdateProgressBar(ProgressBarAnimator[] bars)
	{
		foreach (ProgressBarAnimator bar in bars)
		{
			if (bar == null)
				continue;

			bar.Update();
		}
	}

	/// <summary>
	/// Passes a null level, so the LV bars keep their current values. The item layer comes from the
	/// player's in-memory upgrades rather than the saved worn items.
	/// </summary>
	public void OnTrainingSuccess()
	{
		StatUpgradeInfo lv = SaveData.GetLevelStatus();
		StatUpgradeInfo training = SaveData.GetUpgrade();
		StatUpgradeInfo friend = SaveData.GetFriendPower();
		// Training Level + Character Level Point
		training.Add(lv);
		// Training Level + Character Level + FriendPower.
		training.Add(friend);

		Refresh(null, training, GameManager.instance.player.upgrades);
	}
}
