/*
 * Low-health rage lesson. Init blocks the listed attack and weaving inputs, zeroes the rage gauge
 * and computes a health threshold from a configured percentage. Update keeps the enemy throwing
 * uppercuts while health is above the threshold. The first time the player is in the hit state, it
 * drops HP and DP just below the threshold, fills rage and lifts the input block. Update replaces
 * the base timer, so this step never calls onNextState itself.
 */
using UnityEngine;

public class TutorialHPRage : TutorialStateBase
{
    protected float _processTime = 0.0f;
    protected float _maxTime = 0.0f;

    protected float targetHP;
    protected Athlete player;

    protected string[] ignoreKeys = new string[]{
        "WeevingLeft",
        "WeevingRight",
        "PlayerJab",
        "PlayerHook",
        "PlayerUppercut",
        "PlayerMegaPunch",
        "PlayerRolling",
        "PlayerDragon",
        "PlayerStraight",
        "PlayerBodyBlow"
    };

    protected Athlete.NewActionID[] randomAttack = new Athlete.NewActionID[] {
                                                        Athlete.NewActionID.UPPER_L,
                                                        Athlete.NewActionID.UPPER_R
                                                                            };
    public TutorialHPRage(TutorialAttribute _attr) : base(_attr)
    {
    }

    public override void OnLeaveState()
    {
        base.OnLeaveState();
    }

    public override void Update()
    {
        AthleteState state = GameManager.instance.player.stateMachine.CurState as AthleteState;

        // 순식간에 게이지가 증가하지 못하도록 딜레이를 줌.
        _processTime += Time.deltaTime;
        // Once HP is written below targetHP, this whole branch is skipped, so the enemy stops
        // attacking and the drop happens once.
        if(GameManager.instance.player.curHP > targetHP)
        {
            // _processTime is only reset in Init. After the first 0.5 s this check stays true, so
            // DoAction is called on each frame until health drops.
            if (_maxTime < _processTime)
            {
                // 레이지가 발동되지 않았을 때 계속 공격함.
                GameManager.instance.enemy.DoAction(randomAttack[Random.Range(0, randomAttack.Length)]);

            }

            if(state.ID == (int)Athlete.StateID.HIT)
            {
                player.curDP = targetHP - 1.0f;
                player.curHP = targetHP - 1.0f;
                player.rageGauge = 1.0f;

                // HP, DP and rage were written directly, so the health gauge display is refreshed
                // by hand.
                GUIEventHandler.instance.UpdateHealthGauge(player);

                // 레이지가 발동되었을 때 시스템안내를 띄워서 안내함.
                InputManager.instance.ClearIgnoreKey();
                SetText("체력이 많이 저하되면 자동으로 분노상태가 돼, 이때는 분노게이지가 계속 지속되지");
                ShowNextBtn(true);
            }
        }
    }

    public override bool Init()
    {
        if (initialized)
            return initialized;
        SetText(attr._scriptid);
        ShowNextBtn(false);
        _maxTime = 0.5f;
        _processTime = 0.0f;

        // For example, maxHP 1000 with RageActivePercentage 30 gives targetHP 300, and the hit
        // then sets HP and DP to 299.
        targetHP = GameManager.instance.player.maxHP * (Constants.instance.RageActivePercentage / 100.0f);
        player = GameManager.instance.player;
        player.rageGauge = 0.0f;
        // Every key listed here is passed to AddIgnoreKey. They are released together by
        // ClearIgnoreKey when the hit lands.
        foreach (string ignoreKey in ignoreKeys)
            InputManager.instance.AddIgnoreKey(ignoreKey);

        return initialized = true;
    }
}
