/*
 * Shows a random ring-girl tip each time the object is enabled, drawing from string ids named by a
 * prefix plus a two-digit number. Tips are dealt from a shuffled queue, so every tip appears once
 * before any repeats.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UIRingGirlTip : SpriteTextHelper 
{
	public string _PrefixID;
	
	protected List<StringTable.StringId> listStringId = new List<StringTable.StringId>();
	protected Queue<StringTable.StringId> qTips = new Queue<StringTable.StringId>();
	
	public string prefixID
	{
		get {
			if (String.IsNullOrEmpty(_PrefixID))
			{
				Debug.Log("Tip : No Prefix ID (" + this.gameObject.name + ")");
				_PrefixID = "RingGirlTip_";
			}
			
			return _PrefixID;
		}
	}
	
	void Awake() 
	{
		listStringId.Clear();
		
		// Collects ids prefix01, prefix02 and so on up to 99, stopping at the first number with no
		// matching enum name.
		for ( int i = 1; i < 100; ++i )
		{
			string strId = string.Format("{0}{1}", prefixID, i.ToString("D2"));
			if ( ! Enum.IsDefined( typeof(StringTable.StringId), strId ) )
				break; 
			
			StringTable.StringId id = (StringTable.StringId)Enum.Parse( typeof(StringTable.StringId), strId );
			listStringId.Add( id );
		}
	}
	
	void OnEnable()
	{
		UpdateTip();
	}
	
	void UpdateTip()
	{
		if ( listStringId.Count == 0 || null == StringTable.instance )
			return;
		
		if( qTips.Count == 0 )
		{
			ResetTips();
		}
		
		stringId = qTips.Dequeue();
		Refresh();
	}
	
	void ResetTips()
	{
		if (listStringId.Count == 0)
			return;
		
		List<StringTable.StringId> remaining = new List<StringTable.StringId>();
		remaining.AddRange(listStringId);
		
		qTips.Clear();
		
		while ( 0 < remaining.Count )
		{
			// Picks a random remaining id on each pass; Range excludes its upper bound, so i is
			// always a valid index.
			int i = UnityEngine.Random.Range(0, remaining.Count);
			qTips.Enqueue(remaining[i]);
			remaining.RemoveAt(i);
		}
	}
}
