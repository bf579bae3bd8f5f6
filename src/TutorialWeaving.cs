/*
 * Tutorial states around weaving under slowed time: the enemy attacks, time scale drops to 0.3,
 * then the game pauses behind a command notice until the player enters the expected action.
 * TutorialWeaving queues an attack and one wait; TutorialWeavingAdvance queues a right uppercut, a
 * wait for a right weave, then a wait for a right uppercut. waitingCommand gates OnUserCommand,
 * expectingCommand names the single accepted action, and updateTime is rewritten by each step and
 * by the input handler.
 */
using UnityEngine;

public class TutorialWeaving : TutorialStateBase
{
    protected bool waitingCommand = false;
    protected Athlete.NewActionID expectingCommand;

    public TutorialWeaving(TutorialAttribute _attr) : base(_attr)
    {
    }

    protected bool left
    {
        get
        {
            return attr._state == TutorialStateMachine.eTutorialState.TUTORIAL_WEAVING_L; }
    }

    public override bool Init()
    {
        if (initialized)
            return initialized;

        Tutorial.Instance.ShowMainUI(false);
        Tutorial.Instance.ShowControllers(true);
        Tutorial.Instance.ShowDesc(false);

        queueFuncs.Enqueue(DoEnemyAttack);
        queueFuncs.Enqueue(DoWaitCommand);

        waitingCommand = false;
        expectingCommand = left ? Athlete.NewActionID.WEAVING_L : Athlete.NewActionID.WEAVING_R;

        // No delay here: the enemy attack is due at once, unlike the advance variant's 0.5 s.
        updateTime = Time.time;
        return initialized = true;
    }

    protected void DoEnemyAttack()
    {
        Athlete enemy = GameManager.instance.enemy;
        Athlete.NewActionID attackId = left ? Athlete.NewActionID.JAB_L : Athlete.NewActionID.JAB_R;
        enemy.Attack(attackId);

        // Example: if GetLeftTime returns 2.0, the notice step becomes due 0.6 s later.
        updateTime = Time.time + enemy.GetLeftTime() * 0.3f;

        TimeScaleManager.instance.SetTimeScale(0.3f);
    }

    protected void DoWaitCommand()
    {
        Tutorial.Instance.ShowCommandNotice(attr._state);
        TimeScaleManager.instance.Pause(true);
        updateTime = float.MaxValue;

        waitingCommand = true;
    }

    /// <summary>
    /// Early or wrong input is ignored, leaving the pause and the notice in place until the
    /// expected action arrives.
    /// </summary>
    public override void OnUserCommand(Athlete.NewActionID command)
    {
        if (!waitingCommand)
            return;

        if (command != expectingCommand)
            return;

        // Releases the Pause(true) set in DoWaitCommand before the player acts.
        TimeScaleManager.instance.Pause(false);
        GameManager.instance.player.DoAction(command);
        Tutorial.Instance.HideCommandNotice();

        waitingCommand = false;

        updateTime = GetStateEndTimeForPlayer();
    }
}


public class TutorialWeavingAdvance : TutorialWeaving
{
    public TutorialWeavingAdvance(TutorialAttribute _attr) : base(_attr)
    {
    }

    /// <summary>
    /// Does not call base.Init, so it sets its own UI flags and queue; expectingCommand is assigned
    /// later by SetWaitingCommand.
    /// </summary>
    public override bool Init()
    {
        if (initialized)
            return initialized;

        Tutorial.Instance.ShowMainUI(false);
        Tutorial.Instance.ShowControllers(true);
        Tutorial.Instance.ShowDesc(false);

        queueFuncs.Enqueue(DoEnemyAttack);
        queueFuncs.Enqueue(DoWaitWeaving);
        queueFuncs.Enqueue(DoWaitAttack);

        waitingCommand = false;

        updateTime = Time.time + 0.5f;

        return initialized = true;
    }

    /// <summary>
    /// new hides the base jab step; this Init enqueues the uppercut version instead.
    /// </summary>
    private new void DoEnemyAttack()
    {
        Athlete enemy = GameManager.instance.enemy;
        enemy.Attack(Athlete.NewActionID.UPPER_R);
        
        updateTime = Time.time + enemy.GetLeftTime() * 0.3f;

        TimeScaleManager.instance.SetTimeScale(0.3f);
    }

    private void DoWaitWeaving()
    {
        // The right weave dodges the right uppercut, so its notice is shown.
        Tutorial.Instance.ShowCommandNotice(TutorialStateMachine.eTutorialState.TUTORIAL_WEAVING_R);
        TimeScaleManager.instance.Pause(true);

        SetWaitingCommand(Athlete.NewActionID.WEAVING_R);
    }


    private void DoWaitAttack()
    {
        Tutorial.Instance.ShowCommandNotice(TutorialStateMachine.eTutorialState.TUTORIAL_UPPER_R);
        TimeScaleManager.instance.Pause(true);

        SetWaitingCommand(Athlete.NewActionID.UPPER_R);
    }

    /// <summary>
    /// Used by both wait steps to record the single accepted action and hold updateTime open until
    /// input arrives.
    /// </summary>
    private void SetWaitingCommand(Athlete.NewActionID id)
    {
        expectingCommand = id;
        waitingCommand = true;
        updateTime = float.MaxValue;
    }

    public override void OnUserCommand(Athlete.NewActionID command)
    {
        if (!waitingCommand)
            return;

        if (command != expectingCommand)
            return;

        TimeScaleManager.instance.Pause(false);
        GameManager.instance.player.DoAction(command);
        Tutorial.Instance.HideCommandNotice();

        // After a weave, time slows to 0.3 again and the next step is due at 0.6 of the player's
        // GetLeftTime, e.g. 1.0 gives 0.6 s; after the uppercut the state runs to the player's end
        // time.
        switch (expectingCommand)
        {
            case Athlete.NewActionID.WEAVING_L:
            case Athlete.NewActionID.WEAVING_R:
                TimeScaleManager.instance.SetTimeScale(0.3f);
                updateTime = Time.time + GameManager.instance.player.GetLeftTime() * 0.6f;
                break;

            default:
                updateTime = GetStateEndTimeForPlayer();
                break;
        }
        waitingCommand = false;
    }
}
