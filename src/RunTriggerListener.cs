/*
 * Forwards a create, process or reset request for a trigger listener to TriggerController, once
 * per NPC in the shared list, on every OnUpdate. The list is re-read from the tree variable at
 * each OnStart, and the task result combines the results for each NPC.
 */
using Assets.Runtime.Variables;
using BehaviorDesigner.Runtime.Tasks;
using System;
using System.Collections.Generic;

[TaskCategory("NpcAi")]
public class RunTriggerListener : Conditional
{
    #region AI

    public enum TaskE
    {
        CreateTriggerListener,
        ProcessTriggerListener,
        ResetTriggerListener
    }


    public TaskE RunTask;
    public string triggerType;
    public string triggerValue;
    public int needCount;
    public int processValue;
    public TriggerActions.TrigerActionType onCompleteAction;
    public int delay;
    SharedNpcBaseAi _sharedAiComp;

    public string NpcCacheVar = "NpcBaseScript";

    List<NpcBaseAi> _aiCompList;

    public override void OnStart()
    {
        _sharedAiComp = (SharedNpcBaseAi)(Owner.GetVariable(NpcCacheVar));
        _aiCompList = _sharedAiComp.Value;
    }

    TaskStatus ProcessList(List<NpcBaseAi> aiCompList)
    {
        // An empty list counts as failure, not as success.
        if(aiCompList.Count <= 0)
        {
            return TaskStatus.Failure;
        }

        var res = TaskStatus.Success;
        foreach (var target in aiCompList)
        {
            // Later NPCs are still processed after a failure; a single failing call makes the
            // whole result Failure.
            if(ProcessNpc(target) == TaskStatus.Failure)
            {
                res = TaskStatus.Failure;
            }
        }
        return res;
    }

    TaskStatus ProcessNpc(NpcBaseAi npcAi)
    {
        var res = TaskStatus.Success;
        // The NPC is not passed to the controller, so with two listed NPCs each update sends the
        // same request twice, for example two ProcessTriggerListener calls with the same
        // processValue.
        switch (RunTask)
        {
            case TaskE.CreateTriggerListener:
                Assets.Scripts.Controllers.Game.TriggerController.TriggerController.Instance.CreateRandomListener(string.Empty, triggerType, triggerValue, needCount,onCompleteAction, delay);
                break;
            case TaskE.ProcessTriggerListener:
                var b = Assets.Scripts.Controllers.Game.TriggerController.TriggerController.Instance.ProcessTriggerListener(triggerType, triggerValue, processValue);
                if(!b)
                {
                    res = TaskStatus.Failure;
                }
                break;
            case TaskE.ResetTriggerListener:
                Assets.Scripts.Controllers.Game.TriggerController.TriggerController.Instance.ResetTriggerListener(triggerType, triggerValue);
                break;
        }

        return res;
    }
    #endregion


    public override TaskStatus OnUpdate()
    {
        // Not latched: the requests are sent again on every tick this task runs.
        return ProcessList(_aiCompList);
    }
}
