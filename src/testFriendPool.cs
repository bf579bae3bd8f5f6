/*
 * Holds a pool of user data and hands out random entries, singly or as a list in which entries may
 * repeat.
 */
using UnityEngine;
using System.Collections.Generic;

public class testFriendPool : MonoBehaviour {

	public int poolCount;
	public PHUserData [] user_pool;
	private static testFriendPool _instance;
	
	public static testFriendPool Instance
	{
		get{return _instance;}
	}
	
	void Awake () {
		DestroyObject(gameObject);
	}
	
	
	public PHUserData getRandomFriend() {
		
		
		// Random.Range with int arguments excludes the upper bound, so indexes run from 0 to
		// poolCount - 1.
		return user_pool[Random.Range(0,poolCount)];
	}
	
	public List<PHUserData> getRandomList (int listCount) {
		
		
		List<PHUserData> list = new List<PHUserData> (listCount);
		
		
		for (int i=0; i<listCount; i++) {
			list.Add(getRandomFriend());
		}
		
		return list;
	}
	
}
