/*
 * Guard lesson driven by the base timer queue. After a 1 s delay the enemy throws a random light
 * punch in slowed time, then time pauses and the guard notice waits for input. A second punch
 * follows, then the player relaxes, and the tutorial advances a second later. OnUserCommand
 * accepts only GUARD while waiting; it resumes time and schedules the next queued step from the
 * enemy's remaining action time.
 */
using UnityEngine;

public class TutorialGuard : TutorialStateBase
{
    protected float enemyActionTime = 0.5f;
    protected bool waitingCommand = false;
    protected int _maxGuardCount = 2;
    protected int count = 0;
    protected float curProcessTime;

    protected GameObject _guardPrefab;
    protected GameObject _guardInstance;
    protected int guard_count = 0;
    protected bool _isGuard = false;

    // 튜토리얼이기 때문에.. 상대방의 공격은 어렵지 않아야한다. 파워가 높거나 특수한 공격은 제외하고.
    private Athlete.NewActionID[] randomAttack = new Athlete.NewActionID[] {
                                                        Athlete.NewActionID.JAB_L,
                                                        Athlete.NewActionID.JAB_R,
                                                        Athlete.NewActionID.HOOK_L,
                                                        Athlete.NewActionID.HOOK_R,
                                                                            };
    public TutorialGuard(TutorialAttribute _attr) : base(_attr)
    {
    }

    void DoEnemyAttack()
    {
        Athlete enemy = GameManager.instance.enemy;
        // Integer Random.Range excludes the upper bound, so each of the four entries can be
        // picked.
        Athlete.NewActionID action = randomAttack[Random.Range(0, randomAttack.Length)];
        enemy.Attack(action);

        // count separates the two attacks. The first slows time to 0.2 and hands over to
        // DoWaitCommand 0.2 s of scaled time later. The second waits for the player's action,
        // clamped to 1–3 s.
        if(count == 0)
        {
            updateTime = Time.time + 0.2f;
            TimeScaleManager.instance.SetTimeScale(0.2f);
        }
        else
        {
            updateTime = GetStateEndTimeForPlayer();
        }

        ++count;
    }

    void DoWaitCommand()
    {
        Tutorial.Instance.ShowCommandNotice(attr._state);
        // Pausing plus float.MaxValue holds the queue until OnUserCommand sets a real deadline.
        TimeScaleManager.instance.Pause(true);
        updateTime = float.MaxValue;
        waitingCommand = true;
    }

    void DoNextState()
    {
        GameManager.instance.player.Relax(true);
        // The queue is empty after this step, so the next Update past this deadline calls
        // onNextState.
        updateTime = Time.time + 1.0f;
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
        queueFuncs.Enqueue(DoEnemyAttack);
        queueFuncs.Enqueue(DoNextState);


        waitingCommand = false;
        updateTime = Time.time + 1.0f;

        return initialized = true;
    }

    public override void OnUserCommand(Athlete.NewActionID command)
    {
        if (!waitingCommand)
            return;

        if (command == Athlete.NewActionID.GUARD)
        {
            TimeScaleManager.instance.Pause(false);
            Tutorial.Instance.HideCommandNotice();
            GameManager.instance.player.Guard();
            waitingCommand = false;
            // The clamp keeps the wait between 0 and 3 s. For example, 4.2 s left gives 3 s, and a
            // negative value lets the next step run on the next Update.
            updateTime = Time.time + Mathf.Clamp(GameManager.instance.enemy.GetLeftTime(), 0.0f, 3.0f);
        }
    }
}
