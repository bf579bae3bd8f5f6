/*
 * Rage introduction. Init shows the main UI and the rage command notice. Update counts time only
 * while _rageInstance is set; once _maxShowTime is passed, it clears the stack, shows text and
 * advances the tutorial.
 */
using UnityEngine;

public class TutorialBaseRage : TutorialStateBase
{
    protected GameObject _ragePrefab;
    protected GameObject _rageInstance;
    protected float _currentShowTime;
    protected float _maxShowTime;

    public TutorialBaseRage(TutorialAttribute _attr) : base(_attr)
    {
    }

    public override void OnLeaveState()
    {
        base.OnLeaveState();
    }

    public override void Update()
    {
        if (_rageInstance != null)
        {
            _currentShowTime += Time.deltaTime;
            // The strict comparison advances on the first frame the accumulated time exceeds
            // _maxShowTime. Nulling _rageInstance afterwards stops counting and prevents a second
            // advance.
            if (_maxShowTime < _currentShowTime)
            {
                ClearStack();
                ShowText(true);
                _rageInstance = null;
                Tutorial.Instance.onNextState();
            }
        }
    }

    public override bool Init()
    {
        if (initialized)
            return initialized;

        Tutorial.Instance.ShowMainUI(true);
        Tutorial.Instance.ShowControllers(false);
        Tutorial.Instance.ShowDesc(false);
        Tutorial.Instance.ShowCommandNotice(attr._state);
        updateTime = float.MaxValue;

        return initialized = true;
    }
}
