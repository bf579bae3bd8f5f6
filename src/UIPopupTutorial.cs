/*
 * Runs a tutorial as a list of serialized steps. Each step shows its description prefab and text,
 * and then waits either for the next button or for the player to perform the step's action; Update
 * polls the player's state and passes finished actions to onChangeAction, which advances steps. A
 * step may also name a method to start by Invoke, such as the enemy loops below. After the last
 * step, the tutorial flag is cleared and the round starts.
 */
using UnityEngine;
using System;

public class UIPopupTutorial : UIPanel 
{
    [System.Serializable]
    public class ScenarioAttribute
    {
        public Vector3 girlPos;
        public string scriptId;
        public Athlete.NewActionID action;
        public GameObject descPrefab;
		public string ExtraFunc;

        /// <summary>
        /// Formats the position, script id and prefab; action and ExtraFunc are left out.
        /// </summary>
        public string ToString()
        {
            return string.Format("girlPos[{0}], scriptId[{1}], descPrefab[{2}]",
                girlPos, scriptId, descPrefab);
        }
    }

    protected static UIPopupTutorial _instance;
    protected bool dirty;
    public ScenarioAttribute[] _tutorialScenario;
    protected int scenario_index;
    public GameObject process_stack;
    public SpriteText Description;
    public GameObject nextBtn;

    public static UIPopupTutorial instance
    {
        get
        {
            if (null == _instance)
            {
                // As in the hospital popup, the getter relies on the created object's Awake to set
                // _instance and returns null if the prefab is missing.
                GameObject prefab = ResourceManager.instance.FindResourceWithTag("PopupTutorial") as GameObject;
                if (null != prefab)
                {
                    GameObject parent = UIPanelManager.instance.gameObject;
                    CommonAction.CreateGameObjectAndAttach(prefab, parent);
                }
            }

            return _instance;
        }
    }

    protected Athlete.NewActionID _currentAction;
    protected bool isRageTutorial;
    protected int _rageTutorialCount;
    protected int _maxRageTutorialCount;

    void Awake()
    {
        _instance = this;
        scenario_index = 0;
    }

    // Use this for initialization
    void Start()
    {
        processScenario();
        isRageTutorial = false;
        _rageTutorialCount = 0;
    }

    void OnDisable()
    {
        if (!m_started)
        {
            return;
        }
    }

    void processScenario()
    {
        // Cancels pending Invoke calls, which stops the self-repeating enemy loops of the previous
        // step.
        base.CancelInvoke();

        for (int i = 0; i < process_stack.transform.GetChildCount(); i++)
        {
            CommonAction.SafeDestroy(process_stack.transform.GetChild(i).gameObject);
        }
        
        if (scenario_index < _tutorialScenario.Length)
        {
            CommonAction.CreateGameObjectAndAttach(_tutorialScenario[scenario_index].descPrefab, process_stack);
            Description.Text = _tutorialScenario[scenario_index].scriptId;
            // NUM marks a step without an action to wait for, so only then is the next button
            // shown.
            if (_tutorialScenario[scenario_index].action == Athlete.NewActionID.NUM)
            {
                nextBtn.transform.localScale = Vector3.one;
                _currentAction = _tutorialScenario[scenario_index].action;
            }
            else
            {
                nextBtn.transform.localScale = Vector3.zero;
                _currentAction = _tutorialScenario[scenario_index].action;
            }
			
			if (_tutorialScenario[scenario_index].ExtraFunc != string.Empty)
			{
				// The named method runs 0.1 seconds later, and the next button stays hidden for
				// such steps.
				base.Invoke(_tutorialScenario[scenario_index].ExtraFunc,0.1f);
				nextBtn.transform.localScale = Vector3.zero;
			}

            scenario_index++;
        }
        else
        {
            // 튜토리얼 종료.
            SaveData.SetShowTutorial(false);
            GUIEventHandler.instance.EndPopup();
            GameManager.instance.StateInputForce(GameManager.GameStateID.ROUND);
            GameManager.instance.curGameMode.OnGameStart();
        }
    }

    void onChangeAction(Athlete.NewActionID id)
    {
        if (id != Athlete.NewActionID.NUM &&
            _currentAction == id)
        {
            processScenario();
        }
        // During the rage tutorial, calls with a real action are counted: with the maximum of 3,
        // the first three raise the count and the fourth advances the step.
        if (isRageTutorial && id != Athlete.NewActionID.NUM)
        {
            if (_rageTutorialCount < _maxRageTutorialCount)
            {
                _rageTutorialCount++;
            }
            else
            {
                isRageTutorial = false;
                _rageTutorialCount = 0;
                processScenario();
            }
        }
    }

    void OnRageTutorial()
    {
        GameManager.instance.player.rageGauge = 1f;
        isRageTutorial = true;
        _rageTutorialCount = 0;
        _maxRageTutorialCount = 3;
    }
    
    void OnMegaPunchTutorial()
    {
        GameManager.instance.TutorialMegaPunch();
    }

    void Close()
    {

    }

	void OnWeavingLeft()
	{
        GameManager.instance.enemy.DoAction(Athlete.NewActionID.UPPER_L);
		// Re-invokes itself every 0.5 seconds until the next step's CancelInvoke.
		base.Invoke("OnWeavingLeft", 0.5f);
	}
	
	void OnWeavingRight()
	{
        GameManager.instance.enemy.DoAction(Athlete.NewActionID.UPPER_R);
		base.Invoke("OnWeavingRight", 0.5f);
	}

	void OnGuard()
	{
        GameManager.instance.enemy.DoAction(Athlete.NewActionID.JAB_L);
		// Repeats every 0.1 seconds, so the enemy jabs continuously during the step.
		base.Invoke("OnGuard", 0.1f);
	}

    void Update()
    {
        AthleteState state = GameManager.instance.player.stateMachine.CurState as AthleteState;
        // Only a finished state reports an action; a finished MEGAPUNCH state reports MEGAPUNCH
        // rather than the player's current action.
        if (state.IsFinished())
        {
            if (state.ID == (int)Athlete.StateID.MEGAPUNCH)
            {
                onChangeAction(Athlete.NewActionID.MEGAPUNCH);
            }
            else
            {
                onChangeAction(GameManager.instance.player.curAction);
            }
        }
    }
}
