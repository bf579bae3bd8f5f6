/*
 * Keeps an effect object following a named child transform, plus an offset, while the athlete is
 * groggy. Awake instantiates the prefab and parents it to this object. Update repositions it every
 * frame and hides it once the athlete stops being groggy.
 */
using UnityEngine;

public class GroggyEffect : MonoBehaviour
{
    public GameObject _prefab;
    public string     _targetName;
    public Vector3    _offset;

    protected Athlete _athlete;
    protected GameObject _effect;

    protected Transform _TM;
    protected Transform _targetTM;

    public Transform targetTM { get { return _targetTM; } }
    public Vector3 offset { get { return _offset; } }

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
	void Awake()
	{
        _targetTM = FindTarget( _targetName );
        _athlete = GetComponent< Athlete >();

        if( null == _effect && null != _prefab )
        {
            _effect = CommonAction.CreateGameObject( _prefab );
        }

        if( null != _effect )
        {
            _effect.transform.localPosition = Vector3.zero;
            _effect.transform.parent = transform;
            _TM = _effect.transform;
        }
	}
	void Update()
    {
        // Show(false) also disables this component, so Update stops until something calls
        // Show(true).
        if( null != _athlete && false == _athlete.groggy )
        {
            Show( false );
            return;
        }

        if( null == _TM || null == targetTM )
        {
            return;
        }

        // The world position is set directly, so the parenting done in Awake does not affect where
        // the effect appears.
        _TM.position = targetTM.position + offset;
    }
    public void Show( bool show )
    {
        enabled = show;
        if( null == _effect )
        {
            return;
        }
        _effect.SetActiveRecursively( show );
    }
}
