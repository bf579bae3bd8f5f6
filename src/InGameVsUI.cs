/*
 * Holds the in-fight HUD for both fighters and exposes it through properties: health, DP, armor
 * and rage bars, names, flags, timer, round, mission texts, tips, and the pause and mega-punch
 * buttons. Reset returns each assigned widget to its start-of-fight value and clears the mission
 * text. setTips and SetMission show or hide their text based on its content. Every Reset step
 * checks for null, so unassigned widgets are skipped.
 */
using UnityEngine;

using System;

[Serializable]
public class InGameVsUI{
	public UIPanel _mainPanel;
	public UIProgressBar _hp1P, _hp2P;
	public UIProgressBar _dp1P, _dp2P;
	public UIProgressBar _armor1P, _armor2P;

	public SpriteTextHelper _Name1P , _Name2P;
	public SpriteText _TimeLeft, _Round;
	public UIRageGauge _Rage1P, _Rage2P;
	public UIProgressBar _RageGauge1P, _RageGauge2P;

	public Transform _groupOffline;

	public UIMegaPunchButton _megaPunch;
	public PackedSprite _flag1P , _flag2P;

	public PackedSprite _hpBar1p,_hpBar2p;

	public SpriteText[] _mission;

	public UIButton _pauseButton;

	/// <summary>
	/// Inspector value for the name length, default 8; this class only exposes it.
	/// </summary>
	public int _NameMaxLength = 8;
	
	public SpriteTextHelper _tips;
	

    // --------------------------------------------
    // Properties
    // --------------------------------------------
    public UIPanel mainPanel       { get { return _mainPanel;      } }
    public SpriteTextHelper Tips  { get { return _tips; } }

	public int nameMaxLength       { get { return _NameMaxLength;  } }

    public UIMegaPunchButton megaPunch { get { return _megaPunch; } }

    public UIButton pauseButton { get { return _pauseButton; } }

    public Transform groupOffline { get { return _groupOffline; } }

    public SpriteTextHelper name1P { get { return _Name1P; } }
    public SpriteTextHelper name2P { get { return _Name2P; } }

    public UIRageGauge rage1P { get { return _Rage1P; } }
    public UIRageGauge rage2P { get { return _Rage2P; } }

    public UIProgressBar hp1P { get { return _hp1P; } }
    public UIProgressBar hp2P { get { return _hp2P; } }

    public UIProgressBar dp1P { get { return _dp1P; } }
    public UIProgressBar dp2P { get { return _dp2P; } }

    public PackedSprite hpBar1p { get { return _hpBar1p; } }
    public PackedSprite hpBar2p { get { return _hpBar2p; } }

    public UIProgressBar rageGauge1P { get { return _RageGauge1P; } }
    public UIProgressBar rageGauge2P { get { return _RageGauge2P; } }

    public SpriteText timeLeft { get { return _TimeLeft; } }
    public SpriteText round { get { return _Round; } }

    public PackedSprite flag1P { get { return _flag1P; } }
    public PackedSprite flag2P { get { return _flag2P; } }

	/// <summary>
	/// Health and DP bars are set full (1) and rage and armor bars empty (0); the rage effect is
	/// switched off before the rage value is zeroed.
	/// </summary>
	public void Reset() {
		if (null != megaPunch) {
			megaPunch.Show(false);
		}
		if (null != rage1P) {
			rage1P.Rage(false);
			rage1P.Value = 0;
		}
		if (null != rage2P) {
			rage2P.Rage(false);
			rage2P.Value = 0;
		}
		if (null != dp1P) {
			dp1P.Value = 1;
		}
		if (null != dp2P) {
			dp2P.Value = 1;
		}
		if (null != hp1P) {
			hp1P.Value = 1;
		}
		if (null != hp2P) {
			hp2P.Value = 1;
		}
		if (null != _armor1P) {
			_armor1P.Value = 0;
		}
		if (null != _armor2P) {
			_armor2P.Value = 0;
		}
		if (null != _hpBar1p) {
			_hpBar1p.StopAnim();
		}
		if (null != _hpBar2p) {
			_hpBar2p.StopAnim();
		}

        SetMission( string.Empty );

	}

	public void setTips(string tip)
	{
		if( null == _tips )
			return;

		// A null or empty tip hides the tips text by scaling it to zero rather than writing blank
		// text; a non-empty tip first restores scale one and then sets the text.
		if( string.IsNullOrEmpty(tip) )
		{
			_tips.transform.localScale = Vector3.zero;
			return;	
		}

		_tips.transform.localScale = Vector3.one;
		_tips.setText( tip );
	}

    public void SetMission(string str)
    {
        if (_mission == null)
            return;

        // Empty text deactivates every mission label and its children, so Reset's
        // SetMission(string.Empty) hides them all; a non-empty string shows every label and fills
        // each with the same text.
        bool bActiv = 0 < str.Length ? true : false;

        foreach (SpriteText mission in _mission) 
        {
            mission.Text = str;
            mission.gameObject.SetActiveRecursively(bActiv);
        }

    }

}
