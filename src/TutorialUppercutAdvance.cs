/*
 * Scripted tutorial step in which, after a one-second delay, the enemy guards, then the
 * right-uppercut notice appears and the state waits for that exact input before running to the
 * player's state end time. Init queues the three steps in order, and each step, like the input
 * handler, sets updateTime for what follows.
 */
using UnityEngine;

public class TutorialUppercutAdvance : TutorialStateBase
{
    protected bool waitingCommand = false;

    public TutorialUppercutAdvance(TutorialAttribute _attr) : base(_attr)
    {
    }

    public override bool Init()
    {
        if (initialized)
            return initialized;

        Tutorial.Instance.ShowMainUI(false);
        Tutorial.Instance.ShowControllers(false);
        Tutorial.Instance.ShowDesc(false);

        queueFuncs.Enqueue(DoEnemyGuard);
        queueFuncs.Enqueue(DoWaitCommand);
        queueFuncs.Enqueue(DoNextState);

        updateTime = Time.time + 1.0f;

        waitingCommand = false;
        return initialized = true;
    }

    private void DoEnemyGuard()
    {
        GameManager.instance.enemy.Guard();

        updateTime = Time.time + 0.5f;
    }

    private void DoWaitCommand()
    {
        Tutorial.Instance.ShowCommandNotice(TutorialStateMachine.eTutorialState.TUTORIAL_UPPER_R);
        // float.MaxValue keeps the wait open until OnUserCommand sets a real time.
        updateTime = float.MaxValue;

        waitingCommand = true;
    }

    private void DoNextState()
    {
        updateTime = GetStateEndTimeForPlayer();
    }

    public override void OnUserCommand(Athlete.NewActionID command)
    {
        if (!waitingCommand)
            return;

        // Any other action, even while waiting, is ignored and the notice stays up.
        if (command != Athlete.NewActionID.UPPER_R)
            return;

        GameManager.instance.player.Attack(command);
        Tutorial.Instance.HideCommandNotice();

        // Setting updateTime to the current time makes the queued DoNextState due at once.
        updateTime = Time.time;
        waitingCommand = false;
    }
}
