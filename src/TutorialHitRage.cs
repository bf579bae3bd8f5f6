/*
 * Scripted rage-gain lesson. Init queues three attack-and-add pairs plus a closing step, and the
 * base Update runs them one by one as each deadline passes. DoEnemyAttack and DoAddRage read the
 * same index, so attack i pairs with gauge step i, and only DoAddRage advances it. When the gauge
 * reaches rage, the rage notice appears and time nearly stops. DoNextState then restores time
 * scale 1, hides the notice, and lets the empty queue advance the tutorial.
 */
using UnityEngine;

public class TutorialHitRage : TutorialStateBase {
    protected int index;
    protected float rageGauge;

    protected Athlete.NewActionID[] attacks = new Athlete.NewActionID[] {
                                                        Athlete.NewActionID.JAB_L,
                                                        Athlete.NewActionID.HOOK_R,
                                                        Athlete.NewActionID.UPPER_L
                                                                        };

    protected float[] gauges = new float[] {
                                                        0.2f,
                                                        0.3f,
                                                        0.5f,
                                                                        };
    public TutorialHitRage(TutorialAttribute _attr) : base(_attr) {
    }

    protected void DoEnemyAttack() {
        GameManager.instance.enemy.Attack(attacks[index]);
        // GetHitTime is used directly as an absolute deadline. The extra 0.1 s makes rage get
        // added just after the blow lands.
        updateTime = GameManager.instance.enemy.GetHitTime() + 0.1f;
    }

    protected void DoAddRage() {
        Athlete player = GameManager.instance.player;
        // The steps 0.2, 0.3 and 0.5 give running totals of 0.2, 0.5 and 1.0 over the three pairs.
        player.rageGauge += gauges[index];

        // 분노게이지가 100%가 되면 정지, 그렇지 않으면, 다음 루프문 실행
        if(player.isRage) {
            // 레이지 모드 활성화
            Tutorial.Instance.ShowCommandNotice(TutorialStateMachine.eTutorialState.TUTORIAL_BASE_RAGE);
            // At time scale 0.001, 0.003 s of scaled time spans about 3 s of real time, which
            // holds the notice on screen before DoNextState.
            updateTime = Time.time + 0.003f;
            TimeScaleManager.instance.SetTimeScale(0.001f);
        }
        else {
            // Without rage, the next attack waits for the enemy's remaining action time plus 0.1
            // s.
            updateTime = Time.time + GameManager.instance.enemy.GetLeftTime() + 0.1f;
        }

        ++index;
    }

    protected void DoNextState() {
        TimeScaleManager.instance.SetTimeScale(1.0f);
        Tutorial.Instance.HideCommandNotice();
        updateTime = Time.time + GameManager.instance.enemy.GetLeftTime();
    }

    public override bool Init()
    {
        if (initialized)
            return initialized;

        Tutorial.Instance.ShowMainUI(true);
        Tutorial.Instance.ShowControllers(false);
        Tutorial.Instance.ShowDesc(false);

        queueFuncs.Enqueue(DoEnemyAttack);
        queueFuncs.Enqueue(DoAddRage);

        queueFuncs.Enqueue(DoEnemyAttack);
        queueFuncs.Enqueue(DoAddRage);

        queueFuncs.Enqueue(DoEnemyAttack);
        queueFuncs.Enqueue(DoAddRage);

        queueFuncs.Enqueue(DoNextState);

        GameManager.instance.player.rageGauge = 0.0f;
        rageGauge = 0.0f;
        // A deadline of now makes the first attack fire on the first Update.
        updateTime = Time.time;
        return initialized = true;
    }
}
