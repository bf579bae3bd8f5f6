/*
 * Fills a league scene with spectator objects whose number follows the current league's level and
 * tier. On each enable it compares the wanted count from CalcAudienceCount with the objects
 * already held, rebuilds the whole set only when they differ, and then moves every spectator to a
 * fresh position. Positions come from anchor transforms drawn without repeats until all are used,
 * plus a small random jitter.
 */
using System.Collections.Generic;
using UnityEngine;

public class LeagueAudience : MonoBehaviour
{
	public GameObject[] _audiencePrefab;
	public Transform[] _audienceLine;
	protected List<Transform>	unused;
	public float _audienceOffset;

	public int _testShowCount = 0;

	/// <summary>
	/// Spawned spectators owned by this component; Clear passes each to SafeDestroy and empties the
	/// list before a rebuild.
	/// </summary>
	protected List<GameObject> audiences = new List<GameObject>();
	public int audienceCount
	{
		get { return audiences.Count; }
	}

	void OnEnable()
	{
		int nCount = CalcAudienceCount();
		// When the count is unchanged the existing objects are kept, so re-enabling only
		// reshuffles their positions.
		if(nCount != audienceCount)
		{
			Clear();

			for(int i = 0; i < nCount; i++)
			{
				GameObject instanceObj = CommonAction.CreateGameObjectAndAttach(GetRandomPrefab() , transform);

				AudienceSetting(ref instanceObj);

				audiences.Add(instanceObj);
			}
		}

		foreach(GameObject instanceObj in audiences)
		{
			instanceObj.transform.position = GetRandomPos();
		}
	}

	GameObject GetRandomPrefab()
	{
		return _audiencePrefab[Random.Range(0, _audiencePrefab.Length)];
	}

	void Clear()
	{
		foreach(GameObject instanceObj in audiences)
		{
			CommonAction.SafeDestroy(instanceObj);
		}

		audiences.Clear();
	}

	int CalcAudienceCount()
	{
		// Returns zero when there is no manager, no league ID or the league is finished. Otherwise
		// it gives two per level step, doubled for IDs containing "Gold": level 2 gives (2+1)*2 =
		// 6, or 12 in a Gold league.
		int nCount = 0;

		LeagueManager leagueManager = GameManager.leagueManager;
		if(leagueManager == null || leagueManager.leagueID == string.Empty || leagueManager.finished == true)
		{
			return 0;
		}

		nCount = (leagueManager.leagueLevel + 1) * 2;
			
		if(leagueManager.leagueID.Contains("Gold"))
		{
			nCount *= 2;
		}

		return nCount;
	}

	Vector3 GetRandomPos()
	{
		Vector3 pos = transform.position;

		if(_audienceLine.Length >= 2)
		{
			// The pool of unused anchors is refilled once empty, so each anchor is taken once per
			// round before any repeats.
			if(unused == null || unused.Count == 0)
			{
				unused = new List<Transform>(_audienceLine);
			}

			int index = Random.Range(0, unused.Count);

			pos = unused[index].position;

			unused.RemoveAt(index);

		}
		else if(_audienceLine.Length == 1)
		{
			pos = _audienceLine[0].position;
		}
		
		// Random.Range with ints excludes the upper bound, so each offset is one of -5..4 fifths
		// of _audienceOffset, from -1.0 to 0.8 times it.
		int divisor = 5;
		float x = _audienceOffset * ((float)Random.Range(-divisor, divisor) / (float)divisor);
		float z = _audienceOffset * ((float)Random.Range(-divisor, divisor) / (float)divisor);

		pos += new Vector3(x, z, 0);

		return pos;
	}
	
	void AudienceSetting(ref GameObject instanceObj)
	{
		instanceObj.renderer.material.SetColor("_Color", new Color(0, 0, 0, 255));
		instanceObj.transform.localScale = Vector3.one;
		instanceObj.layer = LayerMask.NameToLayer("GUI");
	}
}
