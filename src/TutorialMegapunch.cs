/*
 * Mega punch lesson. Init equips the mega punch from skill attribute 10, forces its marker and a
 * full rage gauge, shows its HUD element and waits indefinitely. A MEGAPUNCH input fires the
 * skill's first stored command, empties the gauge, and lets the base Update advance after the
 * player's action time. Leaving the state unequips the mega punch.
 */
using UnityEngine;

public class TutorialMegapunch : TutorialStateBase
{
    protected bool waitingCommand = false;

    protected Athlete.NewActionID action;

    public TutorialMegapunch(TutorialAttribute _attr) : base(_attr)
    {
    }

    public override void OnLeaveState()
    {
        base.OnLeaveState();
        GameManager.instance.player.unEquipMegaPunch();
    }

    public override bool Init()
    {
        if (initialized)
            return initialized;

        Tutorial.Instance.ShowMainUI(true);
        Tutorial.Instance.ShowControllers(true);
        Tutorial.Instance.ShowDesc(false);
        Tutorial.Instance.ShowCommandNotice(attr._state);

        SkillAttribute skillAttr = GameManager.instance.skillManager.GetSkillAttribute(10);
        GameManager.instance.player.SetMegaPunch(skillAttr, 1);

        // 표식을 강제 생성함.
        GameManager.instance.TutorialMegaPunch();

        // 레이지를 강제로 Refresh
        GameManager.instance.player.ReactivateRage();
        // The assignment comes after ReactivateRage, so the lesson starts with a full gauge
        // whatever that call did to it.
        GameManager.instance.player.rageGauge = 1.0f;
        GUIEventHandler.instance._InGameVS._megaPunch.Show(true);

        
        // The MEGAPUNCH input is only the trigger; the attack actually performed is this first
        // stored command.
        action = GameManager.instance.player.megaPunchData.commands[0];
        updateTime = float.MaxValue;
        waitingCommand = true;

        return initialized = true;
    }

    public override void OnUserCommand(Athlete.NewActionID command)
    {
        if (!waitingCommand || command != Athlete.NewActionID.MEGAPUNCH)
            return;

        Tutorial.Instance.HideCommandNotice();
        GameManager.instance.player.Attack(action);
        Tutorial.Instance.HideCommandNotice();
        waitingCommand = false;
        GameManager.instance.player.rageGauge = 0.0f;
        // Unlike GetStateEndTimeForPlayer this wait is unclamped, so it equals the remaining
        // action time exactly.
        updateTime = Time.time + GameManager.instance.player.GetLeftTime();
    }
}
