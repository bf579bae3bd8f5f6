/*
 * Spawns hidden bruise effect objects under a named child transform and reveals them one at a time
 * at random. Each BruiseSet instantiates its prefabs once, Ready refills its pool, and Pop shows
 * and removes a random pooled object. BruiseEffect builds all sets in Awake and keeps one
 * selected. Bruise reveals from that set until _MaxCount objects are showing, and Reset hides
 * everything and refills the selected pool.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BruiseSet
{
    public string _name;
    public GameObject[] _prefabs;
    protected GameObject[] _effects;
    protected List<GameObject> _lefts = new List<GameObject>();

    /// <summary>
    /// Must run before Hide or Ready, which iterate _effects. Each instance sits at the parent's
    /// origin with no rotation and unit scale.
    /// </summary>
    public void Create( Transform parent )
    {
        int count = _prefabs.Length;
        _effects = new GameObject[ count ];
        for( int i = 0; i < count; ++i )
        {
            _effects[ i ] = CommonAction.CreateGameObject( _prefabs[ i ] );
            Transform TM = _effects[ i ].transform;

            TM.parent = parent;
            TM.localPosition = Vector3.zero;
            TM.localEulerAngles = Vector3.zero;
            TM.localScale = Vector3.one;
        }
    }
    public void Hide()
    {
        foreach( GameObject go in _effects )
        {
            CommonAction.Show( go, false );
        }
    }
    public void Ready()
    {
        _lefts.Clear();
        _lefts.AddRange( _effects );
    }
    /// <summary>
    /// Returns null once the pool is empty, so each instance is shown at most once per Ready.
    /// </summary>
    public GameObject Pop()
    {
        GameObject pop = null;
        if( _lefts.Count == 0 )
            return null;

        // Random.Range with ints excludes the upper bound, so any remaining entry may be picked.
        int index = Random.Range( 0, _lefts.Count );
        pop = _lefts[ index ];
        CommonAction.Show( pop, true );

        _lefts.RemoveAt( index );
        return pop;
    }
}
public class BruiseEffect : MonoBehaviour
{
    public string _target;
    public BruiseSet[] _bruises;

    protected Athlete _athlete;
    protected Transform _targetTM;
    protected BruiseSet _selected;

    public int _MaxCount = 4;
    protected List<GameObject> _currents = new List<GameObject>();

    protected Dictionary<string, BruiseSet> _search = new Dictionary<string, BruiseSet>();

	void Start ()
    {
        
	}
    void Awake()
    {
        _athlete = GetComponent< Athlete >();
        _targetTM = FindTarget( _target );

       foreach( BruiseSet bruise in _bruises )
       {
            bruise.Create( _targetTM );
            // Keys are lowercased so Select(string) matches any casing. Dictionary.Add throws if
            // two sets share a name after lowercasing.
            _search.Add( bruise._name.ToLower(), bruise );
       }

       Select( 0 );
       Reset();
    }
    Transform FindTarget( string name )
    {
        Transform[] comps = GetComponentsInChildren< Transform >();
        foreach( Transform comp in comps )
        {
            if( comp.name == name )
            {
                return comp;
            }
        }
        return null;
    }

    public void Reset()
    {
        foreach( BruiseSet bruise in _bruises )
        {
            bruise.Hide();
        }
        if( _selected != null )
        {
            _selected.Ready();
        }
        _currents.Clear();
    }
    /// <summary>
    /// Stops at _MaxCount or when the pool runs dry. With _MaxCount 4 and a three-prefab set, the
    /// fourth call reveals nothing.
    /// </summary>
    public void Bruise()
    {
        if( _currents.Count >= _MaxCount )
        {
            return;
        }
        GameObject go = _selected.Pop();
        if( null == go )
        {
            return;
        }
        _currents.Add( go );
    }
    /// <summary>
    /// Selecting a set refills its pool but leaves already shown objects and _currents untouched.
    /// An out-of-range index keeps the current selection.
    /// </summary>
    public void Select( int index )
    {
        if( index < 0 || index >= _bruises.Length )
        {
            return;
        }
        _selected = _bruises[ index ];
        _selected.Ready();
    }
    public void Select( string name )
    {
        string key = name.ToLower();
        if( ! _search.ContainsKey( key ) )
        {
            return;
        }
        _selected = _search[ key ];
        _selected.Ready();
    }
}
