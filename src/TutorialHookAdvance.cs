/*
 * Counter lesson. The enemy throws an advancing uppercut from a random side in slowed time, then
 * time pauses with the right-hook notice shown. Only HOOK_R resumes time, throws the hook and
 * releases the queue. After the last queued step schedules a 1–3 s wait on the player's action,
 * the empty queue makes the base Update advance the tutorial.
 */
using UnityEngine;

public class TutorialHookAdvance : TutorialStateBase
{
    protected float enemyActionTime;
    protected bool waitingCommand = false;
    protected float curProcessTime;
    protected int _currentTutorialCount = 0;
    protected int _maxTutorialCount;
    protected bool isEnemyAttack = false;

    private Athlete.NewActionID[] randomAttack = new Athlete.NewActionID[]
    {
        Athlete.NewActionID.UPPER_L,
        Athlete.NewActionID.UPPER_R,
    };

    public TutorialHookAdvance(TutorialAttribute _attr) : base(_attr)
    {
    }

    public override bool Init()
    {
        if (initialized)
            return initialized;

        Tutorial.Instance.ShowMainUI(false);
        Tutorial.Instance.ShowControllers(false);
        Tutorial.Instance.ShowDesc(false);

        queueFuncs.Enqueue(DoEnemyAttack);
        queueFuncs.Enqueue(DoWaitCommand);
        queueFuncs.Enqueue(DoNextState);

        updateTime = Time.time + 0.5f;

        return initialized = true;
    }

    void DoEnemyAttack()
    {
        // Range(0, 100) yields 0–99, so values below 50 pick the left side with even odds.
        bool bLeft = Random.Range(0, 100) < 50;
        Athlete enemy = GameManager.instance.enemy;
        enemy.Attack(bLeft ? Athlete.NewActionID.UPPERCUTADVANCE_L : Athlete.NewActionID.UPPERCUTADVANCE_R);

        TimeScaleManager.instance.SetTimeScale(0.2f);
        // 0.1 s of scaled time at scale 0.2 is about 0.5 s of real time before the pause.
        updateTime = Time.time + 0.1f;
    }

    void DoWaitCommand()
    {
        Tutorial.Instance.ShowCommandNotice(TutorialStateMachine.eTutorialState.TUTORIAL_HOOK_R);
        TimeScaleManager.instance.Pause(true);
        updateTime = float.MaxValue;
        waitingCommand = true;
    }

    void DoNextState()
    {
        updateTime = Time.time + Mathf.Clamp(GameManager.instance.player.GetLeftTime(), 1.0f, 3.0f);
    }


    public override void OnUserCommand(Athlete.NewActionID command)
    {
        if (!waitingCommand)
            return;

        if (command == Athlete.NewActionID.HOOK_R)
        {
            TimeScaleManager.instance.Pause(false);
            GameManager.instance.player.Attack(command);
            Tutorial.Instance.HideCommandNotice();
            // A deadline of now makes DoNextState run on the next Update instead of waiting.
            updateTime = Time.time;
            waitingCommand = false;
        }
    }
}
