/*
 * Sends each NPC in the shared list to a target inside AreaManager's current call-in areas, such
 * as those SelectArea sets, and passes AreaManager.isCorrectCount along. OnUpdate turns to Success
 * once an NPC has been processed, whatever SetNpcAreaTarget returned.
 */
using System.Collections.Generic;
using Assets.Runtime.Variables;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Npc;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("NpcAi")]
public class SelectInAreaNpcTarget : Conditional
{
    public string NpcCacheVar = "NpcBaseScript";
    private string _name = string.Empty;

    private bool _returnCondition = false;
    private SharedNpcBaseAi _sharedAiComp;
    private List<NpcBaseAi> _aiCompList;


    public override void OnAwake()
    {
        _sharedAiComp = (SharedNpcBaseAi) Owner.GetVariable(NpcCacheVar);
        // Caches the list object itself. Entries later added to it are seen, but a new list
        // assigned to the variable is not.
        _aiCompList = _sharedAiComp.Value;
    }

    public override void OnStart()
    {
        ProcessList(_aiCompList);
    }

    private void ProcessList(List<NpcBaseAi> aiCompList)
    {
        aiCompList.ForEach(ProcessNpc);
    }

    private void ProcessNpc(NpcBaseAi npcAi)
    {
        _returnCondition = NpcController.SetNpcAreaTarget(npcAi.Npc, AreaManager.isCorrectCount, AreaManager.GetCallInAreas());
        // Overwrites the call result, so the status only records that an NPC was processed.
        _returnCondition = true;
    }

    public override TaskStatus OnUpdate()
    {
        return _returnCondition == false ? TaskStatus.Running : TaskStatus.Success;
    }
}
