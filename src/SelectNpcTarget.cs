/*
 * Assigns each NPC in the shared list a target node through NpcController.SetNpcTarget, which
 * applies the busy, locked, area and radius settings. The node source is the first one configured,
 * in a fixed order: a direct transform, a behavior name, a label, a random transform, a random
 * label, or an item modifier alone. An optional condition can then require the new target to be
 * occupied. OnUpdate reports Success while the stored result is true.
 */
using System.Collections.Generic;
using Assets.Runtime.Variables;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Npc;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("NpcAi")]
public class SelectNpcTarget : Conditional
{
    public string NpcCacheVar = "NpcBaseScript";
    public string NodeLabel = string.Empty;
    public string NodeBehevior = string.Empty;

    public bool IgnoreBusy;
    public bool IgnoreLocked = true;

    public TargetConditionE TargetCondition;

    public AreaManager.Areas AreaCondition;

    public Transform NodeTarget;
    public bool CheckCost;
    public bool CheckType;
    public int RadiusMask;

    public Transform[] NodeTargetList;
    public string[] NodeLabelList;


    /// <summary>
    /// Not reset between runs or between NPCs, so when no call is made for an NPC, the previous
    /// value stays.
    /// </summary>
    private bool _returnCondition = false;
    private SharedNpcBaseAi _sharedAiComp;
    private List<NpcBaseAi> _aiCompList;

    /// <summary>
    /// Modifier passed to the name and label lookups, and used alone as the last source; the
    /// from*Mod flags overwrite it for each NPC.
    /// </summary>
    public NpcStatusDataController.StatusModE itemMod;
    public bool fromFoodMod;
    public bool fromMoodMod;
    public bool fromDecorMod;

    public enum TargetConditionE
    {
        No,
        IsBusy,
        IsLocket,
        IsOccupied
    }

    public override void OnAwake()
    {
        _sharedAiComp = (SharedNpcBaseAi) Owner.GetVariable(NpcCacheVar);
        _aiCompList = _sharedAiComp.Value;
    }

    private void ProcessList(List<NpcBaseAi> aiCompList)
    {
        if(aiCompList == null) return;
        foreach (var execNpcAi in aiCompList)
        {
            ProcessNpc(execNpcAi);
        }
    }

    private void ProcessNpc(NpcBaseAi npcAi)
    {
        // Applied in this order, so with several flags set, decor wins over mood and mood wins
        // over food.
        if (fromFoodMod) itemMod = npcAi.getFoodMod();
        if (fromMoodMod) itemMod = npcAi.getMoodMod();
        if (fromDecorMod) itemMod = npcAi.getDecorMod();

        if (NodeTarget != null)
        {
            _returnCondition = NpcController.SetNpcTarget(npcAi.Npc, NodeTarget.gameObject, IgnoreBusy, IgnoreLocked, AreaCondition, RadiusMask);
        }
        else if (NodeBehevior != string.Empty)
        {
            _returnCondition = NpcController.SetNpcTarget(npcAi.Npc, NodeBehevior, IgnoreBusy, IgnoreLocked, AreaCondition, RadiusMask, CheckCost, itemMod);
        }
        else if (NodeLabel != string.Empty)
        {
            _returnCondition = NpcController.SetNpcTarget(npcAi.Npc, NodeLabel, IgnoreBusy, IgnoreLocked, AreaCondition, RadiusMask, CheckCost, itemMod);
        }
        else if (NodeTargetList.Length > 0)
        {
            // Random.Range with int bounds excludes the max, so with 3 entries the index is 0, 1
            // or 2. A null entry makes no call and leaves the stored result unchanged.
            var result = Random.Range(0, NodeTargetList.Length);
            if (NodeTargetList[result] != null)
            {
                _returnCondition = NpcController.SetNpcTarget(npcAi.Npc, NodeTargetList[result].gameObject, IgnoreBusy, IgnoreLocked, AreaCondition, RadiusMask);
            }
        }
        else if (NodeLabelList.Length > 0)
        {
            var result = Random.Range(0, NodeLabelList.Length);
            // Null or empty labels are skipped the same way.
            if (NodeLabelList[result] != null && NodeLabelList[result] != string.Empty)
            {
                _returnCondition = NpcController.SetNpcTarget(npcAi.Npc, NodeLabelList[result], IgnoreBusy, IgnoreLocked, AreaCondition, RadiusMask, CheckCost, itemMod);
            }
        }
        else if (itemMod != NpcStatusDataController.StatusModE.No)
        {
            _returnCondition = NpcController.SetNpcTarget(npcAi.Npc, itemMod);
        }

        // Only IsOccupied is tested. IsBusy and IsLocket leave checkCondition true, so they keep
        // the call result as it is.
        var checkCondition = true;
        if (TargetCondition == TargetConditionE.IsOccupied)
        {
            if (npcAi.Npc.GetCurrentTarget().IsOccupied == false)
            {
                checkCondition = false;
            }
        }

        if (TargetCondition != TargetConditionE.No)
        {
            // With any condition other than No, success needs both the target call and the check.
            // Example: a true call with an unoccupied target gives false, and a false call stays
            // false.
            _returnCondition = _returnCondition ? checkCondition : false;
        }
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
