/*
 * Keeps static money, experience and play-time counters persisted in PlayerPrefs and draws them as
 * a label. Money and experience are saved on every add. Play time accumulates each fixed step and
 * is saved only in OnDestroy.
 */
using UnityEngine;

public class PlayAnalytics : MonoBehaviour
{
    protected static string text;
    public static int earnedMoney;
    public static int earnedExp;
    public static float playTime;

    public void OnGUI()
    {
        // The object's x and y position, clamped to 0..1, pick the label's screen point. For
        // example, x 0.5 on a 1920-wide screen gives 960.
        float x = Screen.width * Mathf.Clamp01(transform.position.x);
        float y = Screen.height * Mathf.Clamp01(transform.position.y);
        // Play time is shown in whole minutes, so 150 seconds shows as 2.
        string text = string.Format( "PlayTime : {0} min\tMoney : {1}\tExp : {2}", Mathf.FloorToInt( playTime / 60.0f ), earnedMoney, earnedExp );
        GUI.Label( new Rect( x, y, Screen.currentResolution.width - x, 20.0f ), text );
    }
    void OnDrawGizmosSelected()
    {
    }

	public void FixedUpdate()
    {
        playTime += Time.fixedDeltaTime;
    }
	void Awake()
	{
        earnedMoney = PlayerPrefs.GetInt( "Analytics/Money" );
        earnedExp = PlayerPrefs.GetInt( "Analytics/Exp" );
        playTime = PlayerPrefs.GetFloat( "Analytics/PlayTime" );
	}
	void OnDestroy()
    {
        PlayerPrefs.SetFloat( "Analytics/PlayTime", playTime );
    }
    public static void AddMoney( int money )
    {
        earnedMoney += money;
        PlayerPrefs.SetInt( "Analytics/Money", earnedMoney );
    }
    public static void AddExp( int xp )
    {
        earnedExp += xp;
        PlayerPrefs.SetInt( "Analytics/Exp", earnedExp );
    }
}
