/*
 * Rage-gain lesson. Each frame Update checks the enemy's state and adds 0.3 to the player's rage
 * gauge once per hit. It advances the tutorial as soon as the player is in rage, replacing the
 * base timer loop entirely.
 */
using UnityEngine;

public class TutorialAttackRage : TutorialStateBase
{
    protected bool dirty = false;
    public TutorialAttackRage(TutorialAttribute _attr) : base(_attr)
    {
       
    }

    public override void OnLeaveState()
    {
        base.OnLeaveState();
    }

    public override void Update()
    {
        AthleteState eState = GameManager.instance.enemy.stateMachine.CurState as AthleteState;

        // State 레벨을 체크해서 반드시 Idle인 경우에만 증가하도록 함.
        if(eState.ID == (int)Athlete.StateID.IDLE)
        {
            // Re-arming only while the enemy is idle means a hit lasting several frames counts
            // once. For example, three separate hits add 0.9 in total.
            dirty = true;
        }

        if(eState.ID == (int)Athlete.StateID.HIT && dirty)
        {
            GameManager.instance.player.rageGauge += 0.3f;
            dirty = false;
        }

        if(GameManager.instance.player.isRage)
        {
            Tutorial.Instance.onNextState();
        }
    }

    public override bool Init()
    {
        if (initialized)
            return initialized;
        SetText(attr._scriptid);
        ShowNextBtn(false);

        return initialized = true;
    }
}
