/*
 * Dresses the object in a randomly chosen item set and shows the sign for the upcoming round each
 * time it is enabled.
 */
using UnityEngine;

public class RoundGirl : MonoBehaviour
{
    public RandomItemSet[] _ransomItems;
    public GameObject[] _signs;

    protected PlayMakerFSM _fsm;
    protected bool _started;

    protected int _prevItems = -1;

	void Start ()
    {
        _fsm = gameObject.GetComponent< PlayMakerFSM >();

        _started = true;

        // Signs are numbered from 1, so -1 hides them all.
        SelectSign( -1 );
	}
    void OnEnable()
    {
        // Skips the first enable, which happens before Start.
        if( false == _started ) return;

        DressUp();

        // curRound 0 shows the first sign.
        int round = GameManager.instance.curRound + 1;
        SelectSign( round );
    }
    void DressUp()
    {
        int index = UnityEngine.Random.Range( 0, _ransomItems.Length );
        // Drawing the same set as last time skips the dress-up and leaves the current outfit on.
        if( index == _prevItems ) return;

        DressUp( _ransomItems[ index ]._items );
        _prevItems = index;
    }
    public void DressUp( int index )
    {
        if( index < 0 || index >= _ransomItems.Length )
        {
            Debug.Log( "Wrong Range" );
            return;
        }
        DressUp( _ransomItems[ index ]._items );
    }
    void DressUp( int[] items )
    {
        // Without a ShopData instance, nothing is dressed.
        if( null == ShopData.instance )
            return;
        ShopData.instance.DressUp( gameObject, items );
    }
    void SelectSign( int round )
    {
        int index = 1;
        foreach( GameObject go in _signs )
        {
            bool show = ( index == round );
            go.SetActiveRecursively( show );
            index++;
        }
    }

    [System.Serializable]
    public class RandomItemSet
    {
        public string _name;
        public int[] _items;
    }
}
