/*
 * Starts a tween of the configured type through TargetTweenController and reports Success,
 * latching so that an OnStart repeated before OnUpdate does not start the tween again.
 */
using Assets.Runtime.Variables;
using Assets.Scripts.Controllers.TargetTween;
using BehaviorDesigner.Runtime.Tasks;
using System.Collections.Generic;

[TaskCategory("NpcAi")]
public class RunTargetTween : Conditional
{
    #region AI

    public TargetTweenController.TargetTweenTypeE targetTweenType;

    private bool _actIsCompleted;
    private bool _isConditionSetted;
    private SharedNpcBaseAi _sharedAiComp;

    public string NpcCacheVar = "NpcBaseScript";

    List<NpcBaseAi> _aiCompList;
    bool _interruptTask;
    public override void OnAwake()
    {
        _sharedAiComp = (SharedNpcBaseAi)(Owner.GetVariable(NpcCacheVar));
        _aiCompList = _sharedAiComp.Value;
    }

    void ProcessList(List<NpcBaseAi> aiCompList)
    {
        foreach (var target in aiCompList)
        {
            ProcessNpc(target);
        }
    }

    void ProcessNpc(NpcBaseAi npcAi)
    {
        // The NPC is not passed to the tween call, so with three listed NPCs the same tween type
        // is started three times.
        TargetTweenController.Instance.StartTweenByType(targetTweenType);
        _actIsCompleted = true;
    }
    #endregion

    public override void OnStart()
    {
        _interruptTask = false;
        // A completion left by an earlier run, already consumed by OnUpdate, is cleared so the
        // tween can start again.
        if(!_isConditionSetted && _actIsCompleted)
        {
            _actIsCompleted = false;
        }

        if(!_isConditionSetted)
        {
            ProcessList(_aiCompList);
            // Latches only if something was processed; with an empty list both flags stay false
            // and OnUpdate returns Failure.
            _isConditionSetted = _actIsCompleted;
        }
    }

    public override TaskStatus OnUpdate()
    {
        if (_actIsCompleted && !_interruptTask)
        {
            _isConditionSetted = false;
            return TaskStatus.Success;
        }

        return TaskStatus.Failure;
    }
}
