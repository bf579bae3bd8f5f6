/*
 * Base for tutorial steps. A step either overrides Update or uses the timer queue here: each
 * Update waits until Time.time reaches updateTime, then runs the next queued StateFunc, which sets
 * the following deadline. When the queue is empty at a deadline, the tutorial is told to advance
 * and the timer is disabled so this fires once. initialized guards repeated setup, and
 * OnLeaveState returns both boxers toward idle, hides the notice and unpauses time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System; 

[System.Serializable]
public class TutorialAttribute
{
    public TutorialStateMachine.eTutorialState _state;
    public string _scriptid;
}

public class TutorialStateBase
{
    protected TutorialAttribute attr;

    protected bool _init = false;

    /// <summary>
    /// float.MaxValue means no deadline; a step must set a finite time for its queue to run.
    /// </summary>
    protected float updateTime = float.MaxValue;

    protected Queue<StateFunc> queueFuncs = new Queue<StateFunc>();

    public TutorialStateBase(TutorialAttribute _attr)
    {
        attr = _attr;
    }

    public TutorialStateMachine.eTutorialState stateID
    {
        get
        {
            return attr._state; 
        }
        set
        {
            attr._state = value;
        }
    }

    public virtual void Update()
    {
        if (Time.time < updateTime)
            return;
        if (queueFuncs.Count == 0)
        {
            Tutorial.Instance.onNextState();
            // Disabling the timer keeps onNextState from being called again on each later frame.
            updateTime = float.MaxValue;
            return;
        }
        StateFunc func = queueFuncs.Dequeue();
        // A null entry is still consumed, so it counts as a step that does nothing.
        if (func != null)
            func();
    }

    public virtual bool Init()
    {
        // The state machine ignores this result; subclasses use initialized to skip repeated
        // setup.
        return false;
    }

    public virtual void OnLeaveState()
    {
        ResetBoxerState();
        Tutorial.Instance.HideCommandNotice();
        RestoreSlow();
    }

    public virtual void OnUserCommand(Athlete.NewActionID command)
    {
    }

    public bool initialized
    {
        set
        {
            _init = value;
        }
        get
        {
            return _init;
        }
    }

    protected delegate void StateFunc();

    public float GetStateEndTimeForPlayer()
    {
        // For example, 0.4 s left waits 1 s and 5 s left waits 3 s.
        return Time.time + Mathf.Clamp(GameManager.instance.player.GetLeftTime(), 1.0f, 3.0f);
    }

    public void ResetBoxerState()
    {
        if (!GameManager.instance.player.CheckState(Athlete.StateID.IDLE))
            GameManager.instance.player.Relax(true);
        if (!GameManager.instance.enemy.CheckState(Athlete.StateID.IDLE))
            GameManager.instance.enemy.Relax(true);
    }

    public void ClearStack()
    {
        int iNumStack = Tutorial.Instance.StackObject.transform.GetChildCount();

        // Unity defers Destroy to the end of the frame, so children stay in place and GetChild(i)
        // remains valid throughout the loop.
        for (int i = 0; i < iNumStack; i++)
        {
            GameObject.Destroy(Tutorial.Instance.StackObject.transform.GetChild(i).gameObject);
        }
    }

    public void ShowNextBtn(bool show)
    {
    }

    public void SetText(string str)
    {
    }

    public void ShowText(bool show)
    {
    }

    public GameObject putStack(GameObject prefab)
    {
        return CommonAction.CreateGameObjectAndAttach(prefab, Tutorial.Instance.StackObject);
    }

    public void TimeSlow()
    {
        Time.timeScale = 0.0f;
    }

    public void RestoreSlow()
    {
        TimeScaleManager.instance.Pause(false);
    }

    public string GetTutorialPrefabPath()
    {
        return TutorialStateMachine.GetTutorialPrefabPath(attr._state);
    }
}
