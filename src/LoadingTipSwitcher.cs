/*
 * Cycles loading tips on a timer measured in real time since startup, so time scale does not
 * affect it. Awake gathers tip ids from the StringId enum by name. Select picks the next id,
 * either in sequence or at random without repeats, and Refresh writes its text to all child
 * SpriteTexts, inactive ones included. Start shows the first tip, and Update calls Select again
 * each time _durationPerOnce has passed.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadingTipSwitcher : MonoBehaviour {
    protected StringTable.StringId[] _strings;

    public float _durationPerOnce;
	public bool _randomSelect;
    protected uint _curIndex = 0;

    protected float _lastSwitchTime;
	
	protected StringTable.StringId stringId;
    protected List<StringTable.StringId> _randomIndices = new List<StringTable.StringId>() ;

	// Use this for initialization
	void Start () {
        Select();
	}

    void Awake()
    {
        List<StringTable.StringId> list = new List<StringTable.StringId>();
        int index = 1;
        while (true)
        {
            // index 1 gives "Loading_GameTip001". Collection stops at the first missing number, so
            // any tips after a gap are never gathered.
            string s = string.Format("Loading_GameTip{0}", index.ToString("000"));
            if(!System.Enum.IsDefined(typeof(StringTable.StringId), s))
            {
                break;
            }
            list.Add( (StringTable.StringId)System.Enum.Parse(typeof(StringTable.StringId), s) );

            index++;
        }

        _strings = list.ToArray();
    }

    public void Refresh()
    {
        string text = StringTable.instance.GetItem(stringId);
		
		foreach(SpriteText sprttxt in GetComponentsInChildren<SpriteText>(true))
		{
			sprttxt.Text = text;		
		}
    }
	
	protected void ResetRandomIndex()
	{
		_randomIndices.Clear();
		
		foreach( StringTable.StringId loadingIndex in _strings )
		{
			_randomIndices.Add(loadingIndex);
		}
	}

    protected void Select()
	{
		if(_randomSelect)
		{
			// The pool refills from _strings only when it is empty.
			if( _randomIndices.Count == 0 )
			{
				ResetRandomIndex();
				Debug.Log("ResetRandomIndex");
			}

			
			// Integer Random.Range excludes its upper bound, so i lies in 0..Count-2, or is 0 when
			// a single entry remains.
			int i = Random.Range( 0, _randomIndices.Count - 1 );
			
			if(_randomIndices == null || _randomIndices.Count == 0)
			{
				Debug.Log("Wrong Random Indices");
			}

			
			if(i < _randomIndices.Count )
			{
                stringId = _randomIndices[i];
                Refresh();
                // Removing the shown id keeps it out of the pool until the next refill.
                _randomIndices.RemoveAt(i);
			}
			else
			{
				Debug.Log("OutOfRange : " + i.ToString() + "( " +  _randomIndices.Count.ToString() + ")"  );
			}
			
		}
		else
		{
            // The index advances before it is read, so the first tip shown is index 1. With three
            // tips the order is 1, 2, 0, 1 and so on.
            _curIndex = (_curIndex + 1) % (uint)_strings.Length;

            if (0 <= _curIndex && _curIndex < _strings.Length)
            {
                stringId = _strings[_curIndex];
                Refresh();
			}
		}   

		// The timer restarts even when no tip was chosen.
		_lastSwitchTime =  Time.realtimeSinceStartup;
	}

	// Update is called once per frame
	void Update () {
	
		if(Time.realtimeSinceStartup - _lastSwitchTime >= _durationPerOnce)
		{
			Select();
		}
		
	}
}
