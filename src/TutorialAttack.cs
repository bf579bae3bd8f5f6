/*
 * Runs a single attack lesson. Init shows the command notice for the configured state and waits
 * with no deadline. A matching command lets the player attack and sets a deadline, after which the
 * base Update advances the tutorial because nothing is queued.
 */
using UnityEngine;

public class TutorialAttack : TutorialStateBase
{
    protected bool waitingCommand = false;
    protected string expectedCommand;

    public TutorialAttack(TutorialAttribute _attr) : base(_attr)
    {
    }

    public override void OnUserCommand(Athlete.NewActionID command)
    {
        // Contains is a substring test on names, so command JAB_L is accepted for state
        // TUTORIAL_JAB_L. Any state name that merely includes the command name also matches.
        if (!waitingCommand || !expectedCommand.Contains(command.ToString()))
            return;

        GameManager.instance.player.Attack(command);
        updateTime = GetStateEndTimeForPlayer();
        Tutorial.Instance.HideCommandNotice();
        waitingCommand = false;
    }

    public override bool Init()
    {
        if (initialized)
            return initialized;

        Tutorial.Instance.ShowMainUI(false);
        Tutorial.Instance.ShowControllers(false);
        Tutorial.Instance.ShowCommandNotice(attr._state);
        Tutorial.Instance.ShowDesc(false);

        updateTime = float.MaxValue;
        waitingCommand = true;
        expectedCommand = attr._state.ToString();
        _init = true;
        return true;
    }
}
