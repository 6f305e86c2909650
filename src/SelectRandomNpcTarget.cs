/*
 * Sends each NPC in the shared list to a random target chosen by NpcController.SetNpcRandomTarget.
 * Each call overwrites the stored result, so OnUpdate reports Success only if the last NPC's call
 * succeeded. An empty list leaves the previous result in place.
 */
using System.Collections.Generic;
using Assets.Runtime.Variables;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("NpcAi")]
public class SelectRandomNpcTarget : Conditional
{
    public string NpcCacheVar = "NpcBaseScript";
    private string _name = string.Empty;

    private bool _returnCondition = false;
    private SharedNpcBaseAi _sharedAiComp;
    private List<NpcBaseAi> _aiCompList;

    public override void OnAwake()
    {
        _sharedAiComp = (SharedNpcBaseAi) Owner.GetVariable(NpcCacheVar);
        // Caches the list object at awake, so NPCs that other tasks later add to it are included.
        _aiCompList = _sharedAiComp.Value;
    }
    
    private void ProcessList(List<NpcBaseAi> aiCompList)
    {
        foreach (var execNpcAi in aiCompList)
        {
            ProcessNpc(execNpcAi);
        }
    }

    private void ProcessNpc(NpcBaseAi npcAi)
    {
            _returnCondition = NpcController.SetNpcRandomTarget(npcAi.Npc);
    }

    public override void OnStart()
    {
        ProcessList(_aiCompList);
    }

    public override TaskStatus OnUpdate()
    {
        return _returnCondition == false ? TaskStatus.Running : TaskStatus.Success;
    }
}
