/*
 * Shows a boxer's five stat upgrades, each as a text value and a progress gauge. SetUpgrades
 * passes each level to its single-stat setter. Every setter then calls SetUpgradeValues, which
 * writes the number and fills the gauge as a fraction of Constants.instance._statusPointMax.
 * MainStatsUI is a separate holder for a name text and a flag sprite.
 */
using UnityEngine;

using System;

[Serializable]
public class StatInfoUI
{
	public TextMesh _TextJab;
	public TextMesh _TextHook;
	public TextMesh _TextUppercut;
	public TextMesh _TextStamina;
	public TextMesh _TextHealth;

	public UIProgressBar _GaugeJab;
	public UIProgressBar _GaugeHook;
	public UIProgressBar _GaugeUppercut;
	public UIProgressBar _GaugeStamina;
	public UIProgressBar _GaugeHealth;

    // --------------------------------------------
    // Property
    // --------------------------------------------
    public TextMesh textJab { get { return _TextJab; } }
    public TextMesh textHook { get { return _TextHook; } }
    public TextMesh textUppercut { get { return _TextUppercut; } }
    public TextMesh textStamina { get { return _TextStamina; } }
    public TextMesh textHealth { get { return _TextHealth; } }

    public UIProgressBar gaugeJab { get { return _GaugeJab; } }
    public UIProgressBar gaugeHook { get { return _GaugeHook; } }
    public UIProgressBar gaugeUppercut { get { return _GaugeUppercut; } }
    public UIProgressBar gaugeStamina { get { return _GaugeStamina; } }
    public UIProgressBar gaugeHealth { get { return _GaugeHealth; } }

    // --------------------------------------------
    // Public Memberfunction
    // --------------------------------------------
    public void SetUpgrades(StatUpgradeInfo upgrades)
    {
        SetHealth(upgrades.health);
        SetStamina(upgrades.stamina);
        SetJab(upgrades.jab);
        SetHook(upgrades.hook);
        SetUppercut(upgrades.uppercut);
    }
    public void SetHealth(int health)
    {
        SetUpgradeValues(textHealth, gaugeHealth, health);
    }

    public void SetStamina(int stamina)
    {
        SetUpgradeValues(textStamina, gaugeStamina, stamina);
    }

    public void SetJab(int upgrade)
    {
        SetUpgradeValues(textJab, gaugeJab, upgrade);
    }

    public void SetHook(int upgrade)
    {
        SetUpgradeValues(textHook, gaugeHook, upgrade);
    }

    public void SetUppercut(int upgrade)
    {
        SetUpgradeValues(textUppercut, gaugeUppercut, upgrade);
    }


    // --------------------------------------------
    // Protected MemberFunction
    // --------------------------------------------
    protected void SetUpgradeValues( TextMesh text, UIProgressBar gauge, int upgrade)
    {
        // The limit is held as a float so the division below is floating-point; with two int
        // operands, an upgrade of 5 over a limit of 20 would give 0 instead of 0.25.
        float upgradeLimit = Constants.instance._statusPointMax;

        // Unity's object bool check skips fields that are unassigned or destroyed, so a stat can
        // have a text without a gauge, or a gauge without a text.
        if (text)
        {
            text.text = upgrade.ToString();
        }

        if (gauge)
        {
            // Clamp01 keeps the gauge within 0 to 1: values above the limit show a full bar, and
            // negative values show an empty one.
            gauge.Value = Mathf.Clamp01(upgrade / upgradeLimit);
        }

    }
}

[Serializable]
public class MainStatsUI
{
    public SpriteText _name;
    public PackedSprite _flag;

    public SpriteText name { get { return _name; } }
    public PackedSprite flag { get { return _flag; } }
}
