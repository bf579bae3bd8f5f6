/*
 * Activates stars for the saved arcade completion grade against the current enemy, on start and on
 * every later enable.
 */
using UnityEngine;

public class UICompleteGrade : MonoBehaviour 
{
	public GameObject[] stars;
	
	protected bool m_started = false;
	
	void Start()
	{
	    m_started = true;
	    Refresh();
	}

	void OnEnable ()
	{
		if( !m_started ) return;
		
		Refresh();
	}
	
	public void Refresh()
	{
		int grade = SaveData.GetArcadeCompleteGrade(GameManager.instance.enemy.name);	
		
		for( int i = 0; i<stars.Length; i++ )
		{
			// Star i shows when i <= grade, so grade 0 lights one star and grade 1 lights two.
			stars[i].active = i<=grade;
		}
	}
}
