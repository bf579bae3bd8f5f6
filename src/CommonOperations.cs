/*
 * Small operations that the Scheduler runs. Each one overrides Do, and the period-based ones also
 * scale by the inherited factor _t and may override OnEnd. The progress bar, text counter and
 * field-of-view operations compute start plus delta times _t on each Do; the counter and field of
 * view write the exact end value in OnEnd. Operations that play sound start it on their first
 * applied Do and stop it in OnEnd only if they started it. Effect operations create a prefab once,
 * optionally under a target at an offset, and their subclasses then fill in text on the new
 * object.
 */
using UnityEngine;
using System.Collections;

public class ScheduledOperation
{
}
public class ChangeGameState : Scheduler.IOperation
{
    protected GameManager.GameStateID _oldStateID;
    protected GameManager.GameStateID _gameStateID;

    /// <summary>
    /// Records the state current at construction so Do can tell whether the game has moved on.
    /// </summary>
    public ChangeGameState(GameManager.GameStateID stateID)
    {
        _oldStateID = GameManager.instance.curStateID;
        _gameStateID = stateID;
    }

    public override void Do()
    {
        // If the state changed while this waited in the scheduler, the switch is dropped, so a
        // late transition cannot override the newer state.
        if (GameManager.instance.curStateID != _oldStateID)
            return;
        GameManager.instance.StateInput(_gameStateID);
    }
}
public class PeriodicFuncCall : Scheduler.IPeriodOperation
{
    public delegate void Callback();
    protected Callback _callbackFunc;
    protected float _callPeriod;
    /// <summary>
    /// Starts at 0, so the first call waits until Time.time reaches _callPeriod; with a period of
    /// 2, a Do at 1.5 is skipped, one at 2.1 calls, and the next call comes at 4.1 or later.
    /// </summary>
    protected float _lastCallTime;
    public PeriodicFuncCall(float callPeriod, Callback callbackFunc)
    {
        _callPeriod = callPeriod;
        _callbackFunc = callbackFunc;
    }
    public override void Do()
    {
        float curTime = Time.time;
        if (curTime - _lastCallTime < _callPeriod)
            return;
        _callbackFunc();
        _lastCallTime = curTime;
    }
}
public class SetProgressBarValue : Scheduler.IPeriodOperation
{
    protected UIProgressBar _progressBar;
    protected float _startValue;
    protected float _deltaValue;
    protected int _soundChannel;
    protected int _soundIndex = -1;
    protected bool _bSoundPlaying;
    public SetProgressBarValue(UIProgressBar progressBar, float startValue, float deltaValue, int soundChannel, int soundIndex)
    {
        _progressBar = progressBar;
        _startValue = startValue;
        _deltaValue = deltaValue;
        _soundChannel = soundChannel;
        _soundIndex = soundIndex;
        _bSoundPlaying = false;
    }
    public override void Do()
    {
        // Linear from the start value; start 0.2, delta 0.5 and _t 0.4 give 0.4.
        _progressBar.Value = _startValue + _deltaValue * _t;
        // The sound starts once, on the first Do; a negative _soundIndex means no sound.
        if (!_bSoundPlaying && _soundIndex >= 0)
        {
            SoundManager.instance.PlaySound(_soundChannel, _soundIndex, true);
            _bSoundPlaying = true;
        }
    }
    public override void OnEnd()
    {
        // Stops only a sound this operation started; the bar keeps the value set by the last Do.
        if (_bSoundPlaying && _soundIndex >= 0)
            SoundManager.instance.StopSound(_soundChannel);
    }
}
public class SetTextMeshValue : Scheduler.IPeriodOperation
{
    protected TextMesh _textMesh;
    protected int _startValue;
    protected int _deltaValue;
    protected int _soundChannel;
    protected int _soundIndex = -1;
    protected bool _bSoundPlaying;
    protected float _lastApplyTime;
    public SetTextMeshValue(TextMesh txtMesh, int startValue, int deltaValue, int soundChannel, int soundIndex)
    {
        _textMesh = txtMesh;
        _startValue = startValue;
        _deltaValue = deltaValue;
        _soundChannel = soundChannel;
        _soundIndex = soundIndex;
        _bSoundPlaying = false;
    }
    public override void Do()
    {
        // Limits text writes to one per 0.05 seconds of game time; since _lastApplyTime starts at
        // 0, the first write comes once Time.time passes 0.05.
        if (Time.time - _lastApplyTime > 0.05f)
        {
            // The int cast truncates; start 100, delta 250 and _t 0.33 give 100 + 82 = 182.
            _textMesh.text = (_startValue + (int)(_deltaValue * _t)).ToString();
            if (!_bSoundPlaying && _soundIndex >= 0)
            {
                SoundManager.instance.PlaySound(_soundChannel, _soundIndex, true);
                _bSoundPlaying = true;
            }
            _lastApplyTime = Time.time;
        }
    }
    public override void OnEnd()
    {
        // Writes the exact end value, because the throttling and truncation in Do can leave the
        // text short of it.
        _textMesh.text = (_startValue + _deltaValue).ToString();
        if (_bSoundPlaying && _soundIndex >= 0)
            SoundManager.instance.StopSound(_soundChannel);
    }
}
public class EffectCreateOp : Scheduler.IOperation
{
    protected GameObject _prefab;
    protected GameObject _instance;
    /// <summary>
    /// Optional list that receives each created instance.
    /// </summary>
    protected System.Collections.ArrayList _collector;
    protected GameObject _camera;
    protected bool _create;
    protected bool _destroy;
    protected Vector3 _offset;
    /// <summary>
    /// With no target and a zero offset, the instance is created without a parent unless camera is
    /// set before Do runs.
    /// </summary>
    public EffectCreateOp(GameObject prefab, bool destroyOnEnd)
    {
        _prefab = prefab;
        _destroy = destroyOnEnd;
        _instance = null;
    }
    public EffectCreateOp(GameObject prefab, GameObject target, Vector3 newOffset, bool destroyOnEnd)
    {
        _prefab = prefab;
        _destroy = destroyOnEnd;
        _camera = target;
        _offset = newOffset;
        _instance = null;
    }
    public GameObject camera
    {
        get { return _camera; }
        set { _camera = value; }
    }
    public GameObject instance
    {
        get { return _instance; }
    }
    public System.Collections.ArrayList collector
    {
        get { return _collector; }
        set { _collector = value; }
    }
    public Vector3 offset
    {
        get { return _offset; }
        set { _offset = value; }
    }
    public override void Do()
    {
        // _create makes creation happen only on the first Do, even when CreateEffect fails.
        if (!_create)
        {
            CreateEffect();
            _create = true;
        }
    }
    protected virtual bool CreateEffect()
    {
        if (null == _prefab)
            return false;
        // Unity object truthiness sends an unset or destroyed target to plain CreateGameObject;
        // the offset is then written as localPosition.
        _instance = camera ? CommonAction.CreateGameObjectAndAttach(_prefab, camera) : CommonAction.CreateGameObject(_prefab);
        if (null == _instance)
            return false;
        _instance.transform.localPosition = offset;
        if (collector != null)
            collector.Add(_instance);
        return true;
    }
}
public class TextEffectOperation : EffectCreateOp
{
    protected string _text;
    public TextEffectOperation(GameObject prefab, GameObject camera, string text, bool destroyOnEnd)
        : base(prefab, destroyOnEnd)
    {
        // Set after the base constructor so the effect is created against this object.
        _camera = camera;
        _text = text;
    }
    protected override bool CreateEffect()
    {
        if (!base.CreateEffect())
            return false;
        if (null == instance)
            return false;
        // Every SpriteText under the new effect gets the same text.
        SpriteText[] texts = instance.GetComponentsInChildren<SpriteText>();
        foreach (SpriteText txt in texts)
        {
            txt.Text = _text;
        }
        return true;
    }
}
public class ScoringOperation : EffectCreateOp
{
    protected Component[] _textMeshes = null;
    protected string _rank;
    protected int _startValue;
    protected int _deltaValue;
    protected int _soundChannel;
    protected int _soundIndex = -1;
    protected bool _bSoundPlaying;
    protected float _lastApplyTime;
    public ScoringOperation(GameObject prefab, bool destroyOnEnd, string rank, int startValue, int deltaValue, int soundChannel, int soundIndex)
        : base(prefab, destroyOnEnd)
    {
        _rank = rank;
        _startValue = startValue;
        _deltaValue = deltaValue;
        _soundChannel = soundChannel;
        _soundIndex = soundIndex;
        _bSoundPlaying = false;
    }
    protected override bool CreateEffect()
    {
        if (!base.CreateEffect())
            return false;
        if (null == instance)
            return false;
        _textMeshes = instance.GetComponentsInChildren(typeof(TextMesh));
        if (_textMeshes == null)
            return false;
        foreach (TextMesh text in _textMeshes)
        {
            // TextMeshes whose text contains "$" are left as they are; every other one shows the
            // rank.
            if (!text.text.Contains("$"))
                text.text = _rank;
        }
        return true;
    }
    public override void Do()
    {
        if (Time.time - _lastApplyTime < 0.05f)
            return;
        base.Do();
    }
}
public class ChangeFOV : Scheduler.IPeriodOperation
{
    protected float _startValue;
    protected float _deltaValue;
    public ChangeFOV(float startValue, float deltaValue)
    {
        _startValue = startValue;
        _deltaValue = deltaValue;
    }
    public override void Do()
    {
        // Start 60, delta -20 and _t 0.25 give a field of view of 55; OnEnd then sets 40.
        Camera.main.fieldOfView = _startValue + _deltaValue * _t;
    }
    public override void OnEnd()
    {
        Camera.main.fieldOfView = _startValue + _deltaValue;
    }
}
public class BringInPanelOp : Scheduler.IOperation
{
    protected UIPanel _panel;
    protected string _panelName;
    public BringInPanelOp(string panelName)
    {
        _panelName = panelName;
    }
    public BringInPanelOp(UIPanel panel)
    {
        _panel = panel;
    }
    public override void Do()
    {
        if (null == UIPanelManager.instance)
            return;
        // A live panel reference takes precedence; the name is used only when no panel reference
        // is alive.
        if (_panel)
            UIPanelManager.instance.BringIn(_panel);
        else if (_panelName.Length > 0)
            UIPanelManager.instance.BringIn(_panelName);
    }
}
public class AutoDestroyOp : Scheduler.IPeriodOperation
{
    protected GameObject _target;
    public AutoDestroyOp(GameObject target)
    {
        _target = target;
    }
    public override void Do()
    {
        // Runs on every Do the scheduler issues, always passing the same target to SafeDestroy.
        CommonAction.SafeDestroy(_target);
    }
}
