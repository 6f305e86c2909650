/*
 * A Behavior Designer action that halts every NPC in a shared list when the task starts. Each NPC
 * gets speed No, plays the Stand animation and has OccupyCurrentTarget called on it.
 */
using System.Collections.Generic;
using Assets.Runtime.Variables;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("NpcAi")]
public class StopNpcMovement : Action
{
    public string NpcCacheVar = "NpcBaseScript";

    private SharedNpcBaseAi _sharedAiComp;
    private List<NpcBaseAi> _aiCompList;

    public override void OnAwake()
    {
        // The list reference is taken once on awake. A null list is ignored in ProcessList.
        _sharedAiComp = (SharedNpcBaseAi)Owner.GetVariable(NpcCacheVar);
        _aiCompList = _sharedAiComp.Value;
    }

    public override void OnStart()
    {
        ProcessList(_aiCompList);
    }

    public static void Stopcharacter(Assets.Scripts.Npc.NpcBase npc)
    {
        if (npc == null)
            return;
        npc.SetCurrSpeed(Assets.Scripts.Npc.NpcParamsData.SpeedE.No);
        npc.LaunchAnimation(Assets.Scripts.Npc.NpcBase.AnimationTypeE.Stand);
        npc.OccupyCurrentTarget();
    }

    private void ProcessList(List<NpcBaseAi> aiCompList)
    {
        if (aiCompList == null)
            return;
        foreach (var compData in aiCompList)
        {
            ProcessNpc(compData);
        }
    }

    private void ProcessNpc(NpcBaseAi npcAi)
    {
        Stopcharacter(npcAi.Npc);
    }
}
