using UnityEngine;

/// <summary>
/// The tutorial's lesson driver. It sits with the tutorial popup (UIPopupTutorial), whose window
/// it uses: lesson prefabs go into the popup's process_stack, descriptions into its Description
/// and its Next button goes on. TutorialState begins it, runs it every frame and stops it. The
/// lessons (one TutorialAttribute each, in order) run first; when they are over the popup takes
/// its next scenario step, and after its last one the popup ends the tutorial and starts the round.
/// </summary>
public class Tutorial : MonoBehaviour
{
	public TutorialAttribute[] _lessons;

	protected static Tutorial _instance;

	protected TutorialStateMachine _machine;
	protected bool _running;
	protected int _descIndex;
	protected bool _mainUIShown;
	protected GameObject _notice;

	public static Tutorial Instance
	{
		get { return _instance; }
	}

	/// <summary>
	/// Parent of the lessons' prefabs.
	/// </summary>
	public GameObject StackObject
	{
		get { return UIPopupTutorial.instance.process_stack; }
	}

	void Awake()
	{
		_instance = this;
	}

	/// <summary>
	/// Builds the lessons anew and enters the first.
	/// </summary>
	public void Begin()
	{
		_machine = new TutorialStateMachine();
		foreach (TutorialAttribute attr in _lessons)
		{
			_machine.AddState(CreateLesson(attr));
		}

		_running = true;
		_descIndex = 0;
		// The match's own panels are not brought in before the tutorial (QuickMatchMode.OnGameStart),
		// so the menu panel goes and the lessons bring in the main UI when they need it.
		UIPanelManager.instance.Dismiss();
		_mainUIShown = false;

		// Text and notice lessons wait for Next, so it stays on through the lessons.
		UIPopupTutorial.instance.nextBtn.transform.localScale = Vector3.one;

		if (!_machine.RunNextState())
		{
			End();
		}
	}

	public void UpdateLessons()
	{
		if (!_running)
		{
			return;
		}

		_machine.Update();
	}

	/// <summary>
	/// Leaves the running lesson, if any, so no pause, slow motion or notice outlasts the tutorial.
	/// </summary>
	public void Stop()
	{
		if (_running && null != _machine.curState)
		{
			_machine.curState.OnLeaveState();
		}

		_running = false;
		HideCommandNotice();
		ShowControllers(true);
		// The mega punch lesson unequips its punch; the player's own skills come back.
		GameManager.instance.skillManager.ApplyPlayer(GameManager.instance.player);
	}

	/// <summary>
	/// While the lessons run, a command goes to the current lesson. After them the popup's own
	/// steps wait for the player's actions, so the player does it.
	/// </summary>
	public void OnUserCommand(Athlete.NewActionID command)
	{
		if (_running)
		{
			_machine.OnUserCommand(command);
			return;
		}

		if (Athlete.NewActionID.IDLE != command)
		{
			GameManager.instance.player.DoAction(command);
		}
	}

	/// <summary>
	/// The current lesson is done: the next one begins, and after the last the lessons end.
	/// </summary>
	public void onNextState()
	{
		if (!_running)
		{
			return;
		}

		if (!_machine.RunNextState())
		{
			End();
		}
	}

	/// <summary>
	/// The popup's Next button: the next lesson, or the popup's next step once the lessons are
	/// over.
	/// </summary>
	public void OnNextButton()
	{
		if (_running)
		{
			onNextState();
			return;
		}

		UIPopupTutorial.instance.SendMessage("processScenario");
	}

	/// <summary>
	/// The in-game panel with the gauges and the mega punch button.
	/// </summary>
	public void ShowMainUI(bool show)
	{
		if (show == _mainUIShown)
		{
			return;
		}

		_mainUIShown = show;
		if (show)
		{
			// Through the mode, which also hides what it does not use of the panel.
			GameManager.instance.ShowHideUI();
		}
		else
		{
			UIPanelManager.instance.Dismiss();
		}
	}

	/// <summary>
	/// The on-screen input controls of the in-game panel.
	/// </summary>
	public void ShowControllers(bool show)
	{
		GUIEventHandler.instance.ShowHideInputControlls(GUIEventHandler.instance._InGameVS.groupOffline, show);
	}

	public void ShowDesc(bool show)
	{
		UIPopupTutorial.instance.Description.transform.localScale = show ? Vector3.one : Vector3.zero;
	}

	/// <summary>
	/// Shows the next description: the script of the next text lesson in the lesson list.
	/// </summary>
	public void NextDesc()
	{
		while (_descIndex < _lessons.Length)
		{
			TutorialAttribute attr = _lessons[_descIndex];
			_descIndex++;

			if (attr._state == TutorialStateMachine.eTutorialState.TUTORIAL_TEXT)
			{
				UIPopupTutorial.instance.Description.Text = attr._scriptid;
				return;
			}
		}
	}

	/// <summary>
	/// Shows the notice prefab of the state in place of the one shown; a state without a notice
	/// prefab shows none.
	/// </summary>
	public void ShowCommandNotice(TutorialStateMachine.eTutorialState state)
	{
		HideCommandNotice();

		string path = TutorialStateMachine.GetTutorialPrefabPath(state);
		if (string.IsNullOrEmpty(path))
		{
			return;
		}

		GameObject prefab = Resources.Load(path, typeof(GameObject)) as GameObject;
		if (null == prefab)
		{
			return;
		}

		_notice = CommonAction.CreateGameObjectAndAttach(prefab, StackObject);
	}

	public void HideCommandNotice()
	{
		CommonAction.SafeDestroy(_notice);
		_notice = null;
	}

	/// <summary>
	/// The lessons are over: the hidden UI comes back and the popup goes on to its next step.
	/// </summary>
	protected void End()
	{
		_running = false;
		HideCommandNotice();
		ShowMainUI(true);
		ShowControllers(true);

		UIPopupTutorial.instance.SendMessage("processScenario");
	}

	protected TutorialStateBase CreateLesson(TutorialAttribute attr)
	{
		switch (attr._state)
		{
		case TutorialStateMachine.eTutorialState.TUTORIAL_JAB_L:
		case TutorialStateMachine.eTutorialState.TUTORIAL_JAB_R:
		case TutorialStateMachine.eTutorialState.TUTORIAL_HOOK_L:
		case TutorialStateMachine.eTutorialState.TUTORIAL_HOOK_R:
		case TutorialStateMachine.eTutorialState.TUTORIAL_UPPER_L:
		case TutorialStateMachine.eTutorialState.TUTORIAL_UPPER_R:
			return new TutorialAttack(attr);
		case TutorialStateMachine.eTutorialState.TUTORIAL_GUARD:
			return new TutorialGuard(attr);
		case TutorialStateMachine.eTutorialState.TUTORIAL_WEAVING_L:
		case TutorialStateMachine.eTutorialState.TUTORIAL_WEAVING_R:
			return new TutorialWeaving(attr);
		case TutorialStateMachine.eTutorialState.TUTORIAL_BASE_RAGE:
			return new TutorialBaseRage(attr);
		case TutorialStateMachine.eTutorialState.TUTORIAL_ATTACK_RAGE:
			return new TutorialAttackRage(attr);
		case TutorialStateMachine.eTutorialState.TUTORIAL_HIT_RAGE:
			return new TutorialHitRage(attr);
		case TutorialStateMachine.eTutorialState.TUTORIAL_HP_RAGE:
			return new TutorialHPRage(attr);
		case TutorialStateMachine.eTutorialState.TUTORIAL_MEGAPUNCH:
			return new TutorialMegapunch(attr);
		case TutorialStateMachine.eTutorialState.TUTORIAL_HOOKADVANCE:
			return new TutorialHookAdvance(attr);
		case TutorialStateMachine.eTutorialState.TUTORIAL_UPPERCUTADVANCE:
			return new TutorialUppercutAdvance(attr);
		case TutorialStateMachine.eTutorialState.TUTORIAL_WEAVINGADVANCE:
			return new TutorialWeavingAdvance(attr);
		default:
			return new TutorialText(attr);
		}
	}
}
