/*
 * Cycles the SpriteText children through a list of string-table ids, switching every
 * _durationPerOnce seconds of real time. In random mode it draws ids from a pool without
 * repeating, and refills the pool once it is empty. Otherwise it steps through the array in order
 * and wraps at the end.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[AddComponentMenu("EZ GUI/Controls/SpriteTextHelper Switcher")]
public  class SpriteTextHelperSwitcher : MonoBehaviour
{
	public StringTable.StringId[] _strings;
	public float _durationPerOnce;
	public bool _randomSelect;

	protected uint _curIndex;
	protected float _lastSwitchTime;
	protected List<StringTable.StringId> _randomIndices = new List<StringTable.StringId>();
	protected StringTable.StringId stringId;

	private void Start()
	{
		this.Select();
	}

	public void Refresh()
	{
		string str = StringTable.instance.GetItem(this.stringId);
		SpriteText[] spriteTexts = base.GetComponentsInChildren<SpriteText>(true);
		for (int i = 0; i < spriteTexts.Length; i++)
		{
			spriteTexts[i].Text = str;
		}
	}

	/// <summary>
	/// Refills the pool with every id, so each one is shown once before any repeats.
	/// </summary>
	protected void ResetRandomIndex()
	{
		this._randomIndices.Clear();
		for (int i = 0; i < this._strings.Length; i++)
		{
			this._randomIndices.Add(this._strings[i]);
		}
	}

	protected void Select()
	{
		if (this._randomSelect)
		{
			if (this._randomIndices.Count == 0)
			{
				this.ResetRandomIndex();
			}
			// The int overload of Range excludes its upper bound, so the index is a valid pool
			// position whenever the pool is not empty.
			int index = UnityEngine.Random.Range(0, this._randomIndices.Count);
			if (index < this._randomIndices.Count)
			{
				this.stringId = this._randomIndices[index];
				this.Refresh();
				this._randomIndices.RemoveAt(index);
			}
		}
		else
		{
			// The index starts at 0 and is incremented before use. With three ids the order shown
			// is 1, 2, 0, 1, and so on.
			this._curIndex = (uint)((this._curIndex + 1) % this._strings.Length);
			if ((0 <= this._curIndex) && (this._curIndex < this._strings.Length))
			{
				this.stringId = this._strings[this._curIndex];
				this.Refresh();
			}
		}
		// realtimeSinceStartup ignores Time.timeScale, so switching goes on while the game is
		// paused.
		this._lastSwitchTime = Time.realtimeSinceStartup;
	}

	private void Update()
	{
		if ((Time.realtimeSinceStartup - this._lastSwitchTime) >= this._durationPerOnce)
		{
			this.Select();
		}
	}
}
