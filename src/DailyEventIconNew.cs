/*
 * Roughly every half second, asks WeekEventService whether the player can attend and shows newIcon
 * at full scale if so, or shrinks it to zero if not.
 */
using UnityEngine;
using System;


public class DailyEventIconNew : MonoBehaviour {
	
	protected static DailyEventIconNew _instance;
	public GameObject newIcon;
	
	bool old_value;
	float tick; 

	public DailyEventIconNew()
	{	
	}
	
	void Start () {
	}
	
	
	void showNewEffect(bool isShow)
	{
		if (isShow)
		{				
			newIcon.transform.localScale = Vector3.one;			
		}
		else
		{
			newIcon.transform.localScale = Vector3.zero;
		}
	}
	

	
	
	// Update is called once per frame
	void Update () {


		try {

			// 0.5초(ish)마다 참여 가능하다고 출력
			tick +=  Time.deltaTime;
			if (tick > 0.5f) {
				showNewEffect(WeekEventService.instance.calcCanAttend());
				// Resetting to zero rather than subtracting drops the overshoot; at 60 fps the
				// check fires about every 31 frames.
				tick = 0;
			} 

		} catch( Exception e)
		{

		}
	}
	

}
