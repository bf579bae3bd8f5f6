using UnityEngine;
using System.Collections.Generic;

public class WWW2Manager : MonoBehaviour {
	public static WWW2Manager _instance;
	

	// Use this for initialization
	void Awake () {
		_instance = this;
	}
	void OnDestroy(){
		_instance = null;
	}
	
	// Update is called once per frame
	void Update () {

		// instacne 가 없으면 GC 처리
		List<System.WeakReference> del = new List<System.WeakReference>();

		// Walks the queue in order and stops at the first request not yet done, starting it first
		// if needed, so requests run one at a time.
		foreach (System.WeakReference weakRef in WWW2.instances)
		{
			// WeakReference 가 참조하던 상대가 없으면 체크 리스트에 넣었다가 끝나고 지운다
			if( !weakRef.IsAlive )
			{
				del.Add( weakRef );
			}
			else
			{
				WWW2 www = weakRef.Target as WWW2;
				

				if( www.www == null )
				{
					www.Begin();
					break;
				}

				if( !www.www.isDone )
					break;
			}
		}

		foreach( System.WeakReference e in del)
		{
			WWW2.instances.Remove(e);
		}
	}
}
