/*
 * Runs tutorial steps in the order AddState queued them. RunNextState leaves the current step,
 * dequeues the next and initialises it, while Update and OnUserCommand forward each frame and each
 * input to the current step. Dequeued steps are dropped, so the sequence plays once unless states
 * are added again. GetTutorialPrefabPath maps a lesson kind to a prefab path under a shared
 * folder.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialStateMachine {
    public enum eTutorialState {
        TUTORIAL_TEXT,
        TUTORIAL_JAB_L,
        TUTORIAL_JAB_R,
        TUTORIAL_HOOK_L,
        TUTORIAL_HOOK_R,
        TUTORIAL_UPPER_L,
        TUTORIAL_UPPER_R,
        TUTORIAL_GUARD,
        TUTORIAL_WEAVING_L,
        TUTORIAL_WEAVING_R,
        TUTORIAL_BASE_RAGE,
        TUTORIAL_ATTACK_RAGE,
        TUTORIAL_HIT_RAGE,
        TUTORIAL_HP_RAGE,
        TUTORIAL_MEGAPUNCH,

        TUTORIAL_HOOKADVANCE,
        TUTORIAL_UPPERCUTADVANCE,
        TUTORIAL_WEAVINGADVANCE,
    }

    protected TutorialStateBase _curState;
    protected List<TutorialStateBase> _stateArray = new List<TutorialStateBase>();

    protected Queue<TutorialStateBase> _stateQueue = new Queue<TutorialStateBase>();


    // Bool형으로 상태기계가 활성화 되어있는지 체크하는 변수.
    public bool active
    {
        // When the queue runs out, _curState keeps the last step, so active stays true and that
        // step keeps receiving Update and input.
        get { return curState != null; }
    }

    // 현재 상태 리턴(Get형)

    public TutorialStateBase curState
    {
        get { return _curState; }
    }


    // 상태변경시 여할을 하는최종 함수
    public bool RunNextState()
    {
        try
        {
            // The old step is left before the empty check, so a call on an empty queue still tears
            // the current step down and returns false.
            if (curState != null)
                curState.OnLeaveState();

            if (_stateQueue.Count == 0)
                return false;
            _curState = _stateQueue.Dequeue();
            // Init's return value is ignored; each step guards against repeated setup itself.
            _curState.Init();

            return true;
        }
        catch (System.Exception ex)
        {
            // Any exception is logged and reported as false. If it came from Init, _curState is
            // already the new step.
            Debug.LogError(ex.ToString());
            return false;
        }
    }

    // 스테이트 정보를 스테이트 머신에 추가를 해주는 함수  스테이트기계 입장에서 보면  (함수를 불러줄때마다 스테이트가 추가가 되면서 적어주기때문에) 일렬로 늘어선다.따라서 늘어선 순서대로 
    public TutorialStateBase AddState(TutorialStateBase state)
    {
        // Returning the argument lets callers keep a reference to the step they queued.
        _stateQueue.Enqueue(state);
        return state;
    }

    // 스테이트 정보를 스테이트 머신에 누적 된것을 리셋해주는 함수
    public void ClearState()
    {
        // Only pending steps are cleared; the current step keeps running.
        _stateQueue.Clear();
    }

    // 상태기계의 기본이나 다름업슨 ,  현재 스테이트를 계속 체크하면 체크한 스테이트에 맞는 값을 돌려준다.
    public void Update()
    {
        if (!active)
            return;
        curState.Update();
    }

    public void OnUserCommand(Athlete.NewActionID command)
    {
        if (!active)
            return;
        curState.OnUserCommand(command);
    }

    public static string GetTutorialPrefabPath(eTutorialState state)
    {
        // For example, TUTORIAL_JAB_L yields Prefabs/Tutorial/Tuto_LeftJab. Kinds without a case,
        // such as TUTORIAL_TEXT or the advance lessons, get an empty string.
        string path = "Prefabs/Tutorial/";
        switch (state)
        {
            case eTutorialState.TUTORIAL_JAB_L:
                return path + "Tuto_LeftJab";
            case eTutorialState.TUTORIAL_JAB_R:
                return path + "Tuto_RightJab";
            case eTutorialState.TUTORIAL_HOOK_L:
                return path + "Tuto_LeftHook";
            case eTutorialState.TUTORIAL_HOOK_R:
                return path + "Tuto_RightHook";
            case eTutorialState.TUTORIAL_UPPER_L:
                return path + "Tuto_LeftUppercut";
            case eTutorialState.TUTORIAL_UPPER_R:
                return path + "Tuto_RightUppercut";
            case eTutorialState.TUTORIAL_WEAVING_L:
                return path + "Tuto_LeftWeaving";
            case eTutorialState.TUTORIAL_WEAVING_R:
                return path + "Tuto_RightWeaving";
            case eTutorialState.TUTORIAL_GUARD:
                return path + "Tuto_Block";
            case eTutorialState.TUTORIAL_BASE_RAGE:
                return path + "Tuto_Rage";
            case eTutorialState.TUTORIAL_MEGAPUNCH:
                return path + "Tuto_MegaPunch";
        }
        return string.Empty;
    }

}
