/*
 * A conditional task that runs a named event window for the first NPC in a shared list and waits
 * for flags on that NPC's AI. An empty EventName marks the action complete and successful at once.
 * Otherwise OnUpdate stays Running until TriggerActionComplete is set, then returns Success or
 * Failure from TriggerActionResult.
 */
using System.Linq;
using Assets.Runtime.Variables;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("NpcAi")]
public class TriggerEventWindowAction : Conditional
{
    public TriggerEventWindow.EventType type;

    public string NpcCacheVar = "NpcBaseScript";

    public string EventName = string.Empty;

    private bool _actIsCompleted = false;
    private bool _actResult = false;
    private SharedNpcBaseAi _sharedAiComp;

    public override void OnAwake()
    {
        _sharedAiComp = (SharedNpcBaseAi)Owner.GetVariable(NpcCacheVar);
    }

    public override void OnStart()
    {
        _actIsCompleted = false;
        ProcessList();
    }

    private void ProcessList()
    {
        if (EventName == string.Empty)
        {
            // First throws on an empty list, so the shared variable must hold at least one NPC.
            _sharedAiComp.Value.First().TriggerActionResult = true;
            _sharedAiComp.Value.First().TriggerActionComplete = true;
        }
        else
            Assets.Scripts.Workshop.WindowsController.Instance.TriggerEventWindow.StartEventWindow(type, _sharedAiComp.Value.First(), EventName);
    }

    public override TaskStatus OnUpdate()
    {
        _actIsCompleted = _sharedAiComp.Value.First().TriggerActionComplete;
        if (_actIsCompleted)
        {
            _actResult = _sharedAiComp.Value.First().TriggerActionResult;

            return _actResult == false ? TaskStatus.Failure : TaskStatus.Success;
        }
        return TaskStatus.Running;
    }
}
