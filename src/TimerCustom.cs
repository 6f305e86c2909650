using System;

/// <summary>
/// A countdown advanced by its owner once per tick: after count ticks it calls its action, then
/// either stops (nullAfterComplete) or starts the count again.
/// </summary>
public class TimerCustom
{
    private float _count;
    private float _left;
    private Action _onComplete;
    private bool _nullAfterComplete;

    public void InitTimer(int count, Action onComplete, bool nullAfterComplete)
    {
        InitTimer((float)count, onComplete, nullAfterComplete);
    }

    public void InitTimer(float count, Action onComplete, bool nullAfterComplete)
    {
        _count = count;
        _left = count;
        _onComplete = onComplete;
        _nullAfterComplete = nullAfterComplete;
    }

    public void ProcessTimer()
    {
        if (_onComplete == null)
            return;
        _left -= 1f;
        if (_left > 0f)
            return;
        Action act = _onComplete;
        if (_nullAfterComplete)
            _onComplete = null;
        else
            _left = _count;
        act();
    }
}
