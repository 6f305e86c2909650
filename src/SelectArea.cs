/*
 * Sets AreaManager's call-in areas to the configured areas, which SelectInAreaNpcTarget later
 * reads through GetCallInAreas. The areas are written once per NPC in the shared list, so an empty
 * list writes nothing.
 */
using System.Collections.Generic;
using Assets.Runtime.Variables;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("NpcAi")]
public class SelectArea : Action
{
    public string NpcCacheVar = "NpcBaseScript";

    public AreaManager.Areas[] areas;
    
    private SharedNpcBaseAi _sharedAiComp;
    private List<NpcBaseAi> _aiCompList;

    public override void OnAwake()
    {
        _sharedAiComp = (SharedNpcBaseAi)Owner.GetVariable(NpcCacheVar);
        _aiCompList = _sharedAiComp.Value;
    }

    public override void OnStart()
    {
        // Reads the variable again, so a list assigned on the owner after OnAwake is used.
        _sharedAiComp = (SharedNpcBaseAi)Owner.GetVariable(NpcCacheVar);
        _aiCompList = _sharedAiComp.Value;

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
        AreaManager.SetCallInAreas(areas);
    }
}
