using UnityEngine;

/// <summary>
/// The first match's tutorial (QuickMatchMode.OnGameStart forces it; the tutorial popup's end
/// forces ROUND). Input commands go to Tutorial.Instance instead of the fight, the enemy's AI is
/// off, and this state runs the tutorial's lessons.
/// </summary>
public class TutorialState : GameState
{
	protected bool _begun;

	public TutorialState(int ID)
		: base(ID)
	{
	}

	public override void OnEnterState()
	{
		base.OnEnterState();

		GameManager gm = GameManager.instance;
		InputManager.instance.inputEnabled = true;

		gm.player.ResetReservedActions();
		gm.player.Relax(true);

		gm.enemy.ResetReservedActions();
		gm.enemy.Relax(true);
		gm.enemy.EnableAI(false);

		_begun = false;
	}

	public override void Update()
	{
		// The tutorial comes with its popup, which is opened right after this state is entered.
		Tutorial tutorial = Tutorial.Instance;
		if (null == tutorial)
		{
			return;
		}

		if (!_begun)
		{
			_begun = true;
			tutorial.Begin();
			return;
		}

		tutorial.UpdateLessons();
	}

	public override void OnLeaveState()
	{
		if (null != Tutorial.Instance)
		{
			Tutorial.Instance.Stop();
		}
	}
}
