/*
 * Gives each NPC in the shared list a new area target. With playerArea set, AreaManager's call-in
 * areas are replaced by the player's current area and each NPC is sent there through
 * SetNpcAreaTarget. Otherwise SetNpcAnotherAreaTarget picks the target, honoring ignoreLocked.
 * OnUpdate turns to Success once an NPC has been processed.
 */
using System.Collections.Generic;
using Assets.Runtime.Variables;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("NpcAi")]
public class SelectAnotherAreaNpcTarget : Conditional
{
    public string NpcCacheVar = "NpcBaseScript";
    private string _name = string.Empty;

    public bool ignoreLocked;

    public bool playerArea;
    
    private bool _returnCondition = false;
    private SharedNpcBaseAi _sharedAiComp;
    private List<NpcBaseAi> _aiCompList;

    public override void OnAwake()
    {
        _sharedAiComp = (SharedNpcBaseAi)Owner.GetVariable(NpcCacheVar);
        _aiCompList = _sharedAiComp.Value;
    }

    public override void OnStart()
    {
        ProcessList(_aiCompList);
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
        if (playerArea)
        {
            // Overwrites AreaManager's call-in areas with only the player's area; the next line
            // reads them back together with isCorrectCount.
            AreaManager.SetCallInAreas(new[] { NpcController.GetPlayer().GetArea() });
            NpcController.SetNpcAreaTarget(npcAi.Npc, AreaManager.isCorrectCount, AreaManager.GetCallInAreas());
        }
        else
        {
            _returnCondition = NpcController.SetNpcAnotherAreaTarget(npcAi.Npc, ignoreLocked);
        }
        
        // The status is set here whatever the calls above returned.
        _returnCondition = true;
    }

    public override TaskStatus OnUpdate()
    {
        return _returnCondition == false ? TaskStatus.Running : TaskStatus.Success;
    }
}
