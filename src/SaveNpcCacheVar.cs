/*
 * Collects NPCs into a shared behavior-tree list for later tasks to act on. OnStart runs one
 * gathering mode, chosen by a fixed priority, and builds the candidates in a private list using
 * the distance, status, visibility and player checks. It then replaces the shared list's contents
 * with those candidates and applies the self, special and person filters. The checks use the first
 * entry of the tree's "NpcBaseScript" variable as the reference NPC, so the shared list is
 * rewritten only after collection ends. OnUpdate reports Success while the filtered list has
 * entries and Running otherwise.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Runtime.Variables;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Npc;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("NpcAi")]
[TaskIcon("Assets/Library/BehaviourIcons/saveCacheIcon.png")]
public class SaveNpcCacheVar : Conditional
{
    public string NpcCacheTarget = "NpcBaseScript";
    /// <summary>
    /// One stops a mode at the first NPC that passes every check, and All keeps scanning. The modes
    /// that call AddToList honor it; the random and current-target modes ignore it.
    /// </summary>
    public CountToSaveE SaveType = CountToSaveE.All;

    public bool GetAllNpc;
    public bool GetRandomNpc;

    public string GetNpcByName = string.Empty;

    public string GetNpcListFromNode = string.Empty;

    public string ContainsName = string.Empty;

    public bool IgnoreSelf;

    public bool IgnoreAllPersons;

    public bool PersonOnly;

    public bool IgnoreSpecial = true;

    public bool GetNpcFromCurrentTarget;

    public bool CheckVisibility;

    /// <summary>
    /// Zero or less means no limit. Example: with 2, the name modes accept the first two matches
    /// and skip the rest, and GetAllNpc stops after its second acceptance. The node, random and
    /// current-target modes ignore it.
    /// </summary>
    public int MaxNpcCount;

    public List<NpcStatusDataController.StatusE> CompareToStatusList = new List<NpcStatusDataController.StatusE>();

    public List<NpcStatusDataController.StatusModE> CompareToStatusModList = new List<NpcStatusDataController.StatusModE>();

    /// <summary>
    /// Compared against a 2D distance, and both comparisons are strict.
    /// </summary>
    public int DistanceVar;

    public DistanceE DistanceCheckType;

    public GetDistanceFromE DistanceStartFrom;

    public bool IgnorePlayer;

    private bool _actIsCompleted;
    private bool _isConditionSetted;
    private SharedNpcBaseAi _sharedAiComp;
    /// <summary>
    /// Holds the candidates of the current run. When no mode is configured it is not cleared, so
    /// the previous run's NPCs are written back to the shared list.
    /// </summary>
    private readonly List<NpcBaseAi> _aiCompList = new List<NpcBaseAi>();
    /// <summary>
    /// Pool of every NPC that passes the random mode's checks; one of them is drawn.
    /// </summary>
    private readonly List<NpcBaseAi> _aiTempCompList = new List<NpcBaseAi>();

    public enum CountToSaveE
    {
        One,
        All
    }

    public enum DistanceE
    {
        No,
        LessThen,
        MoreThen
    }

    public enum GetDistanceFromE
    {
        Self,
        CurrentTarget
    }

    public override void OnAwake()
    {
        // Keeps the shared variable object itself, so OnStart reads and rewrites the list it holds
        // in place.
        _sharedAiComp = (SharedNpcBaseAi) Owner.GetVariable(NpcCacheTarget);
    }

    public override void OnStart()
    {
        // Only the first configured mode runs, in this order: ContainsName, GetNpcByName,
        // GetNpcListFromNode, GetAllNpc, GetRandomNpc, GetNpcFromCurrentTarget.
        if (ContainsName != string.Empty)
        {
            _aiCompList.Clear();
            var npcList = NpcController.GetNpcList();
            var condition = false;
            foreach (var execNpc in npcList)
            {
                // Matches a substring of the NPC's Clip object name, and skips invisible NPCs
                // before any other check.
                if (execNpc.GetNpcCompsData().Clip.name.Contains(ContainsName) && !execNpc.StatusData.Invisible)
                {
                    // Checked before adding, so once the list is full the loop keeps running but
                    // adds nothing.
                    if (MaxNpcCount > 0 && _aiCompList.Count >= MaxNpcCount) continue;
                    condition = AddToList(execNpc);
                    if (SaveType == CountToSaveE.One)
                    {
                        if (condition) break;
                    }
                }
            }
        }
        else if (GetNpcByName != string.Empty)
        {
            _aiCompList.Clear();
            var npcList = NpcController.GetNpcList();
            var condition = false;
            foreach (var execNpc in npcList)
            {
                // Same as the substring mode, except the name must start with GetNpcByName.
                if (execNpc.GetNpcCompsData().Clip.name.StartsWith(GetNpcByName) && !execNpc.StatusData.Invisible)
                {
                    if (MaxNpcCount > 0 && _aiCompList.Count >= MaxNpcCount) continue;
                    condition = AddToList(execNpc);
                    if (SaveType == CountToSaveE.One)
                    {
                        if (condition) break;
                    }
                }
            }
        }
        else if (GetNpcListFromNode != string.Empty)
        {
            _aiCompList.Clear();
            // Targets carrying this label. Only those with an assigned CurrentNpc contribute, and
            // the Invisible flag and MaxNpcCount are not checked here.
            var nodeList = TargetController.GetTargetListByLabel(GetNpcListFromNode);
            var condition = false;
            foreach (var execNode in nodeList)
            {
                if (execNode.CurrentNpc != null)
                {
                    condition = AddToList(execNode.CurrentNpc);
                    if (SaveType == CountToSaveE.One)
                    {
                        if (condition) break;
                    }
                }
            }
        }
        else if (GetAllNpc)
        {
            _aiCompList.Clear();
            var npcList = NpcController.GetNpcList();
            var condition = false;
            foreach (var execNpc in npcList)
            {
                condition = AddToList(execNpc);
                if (SaveType == CountToSaveE.One)
                {
                    if (condition) break;
                }

                // Checked after adding, so the list never grows past MaxNpcCount.
                if (MaxNpcCount > 0 && _aiCompList.Count >= MaxNpcCount) break;
            }
        }
        else if (GetRandomNpc)
        {
            _aiCompList.Clear();
            _aiTempCompList.Clear();
            var npcList = NpcController.GetNpcList();
            var condition = false;
            foreach (var execNpc in npcList)
            {
                // Goes around AddToList, so IgnorePlayer and CheckVisibility do not apply here.
                // Special NPCs are still removed by the IgnoreSpecial filter below, which can
                // leave the list empty.
                if (CheckDistance(execNpc.GetNpcCompsData().Clip) && CheckForStatus(execNpc) && CheckModStatus(execNpc))
                {
                    _aiTempCompList.Add(execNpc.BaseAiComp);
                    condition = true;
                }
            }

            if (condition)
            {
                // Random.Range with int bounds excludes the max, so the index lies in 0..Count-1;
                // with 3 candidates it is 0, 1 or 2.
                _aiCompList.Add(_aiTempCompList[UnityEngine.Random.Range(0, _aiTempCompList.Count)]);
                _aiTempCompList.Clear();
            }
        }
        else if (GetNpcFromCurrentTarget)
        {
            // This reads the shared list before it is cleared below, so it maps the NPCs cached by
            // an earlier run to their current targets. _aiCompList is cleared first in this mode.
            _aiCompList.Clear();
            foreach (var execNpc in _sharedAiComp.Value)
            {
                if (execNpc.Npc.GetCurrentTarget() != null)
                {
                    _aiCompList.Add(execNpc.Npc.GetCurrentTarget().gameObject.GetComponent<NpcBaseAi>());
                }
            }
        }

        // The shared list is cleared only now because CheckDistance and CheckVisible read its
        // first entry during collection when NpcCacheTarget is "NpcBaseScript". Clearing it
        // earlier would make every distance check fail.
        _sharedAiComp.Value.Clear();
        _sharedAiComp.Value.AddRange(_aiCompList);
        if (IgnoreSelf)
        {
            // Drops the entry whose Clip object is the GameObject running this tree.
            _sharedAiComp.Value.RemoveAll(x => x.Npc.GetNpcCompsData().Clip.gameObject.GetInstanceID() == gameObject.GetInstanceID());
        }

        if (IgnoreSpecial)
        {
            // Repeats AddToList's special check for the random and current-target modes, which do
            // not call it.
            _sharedAiComp.Value.RemoveAll(x => x.Npc.StatusData.IsSpecial);
        }

        if (PersonOnly)
        {
            // Setting PersonOnly together with IgnoreAllPersons always leaves the list empty.
            _sharedAiComp.Value.RemoveAll(x => !NpcController.IsPerson(x.Npc));
        }

        if (IgnoreAllPersons)
        {
            _sharedAiComp.Value.RemoveAll(x => NpcController.IsPerson(x.Npc));
        }

        // Success depends on the shared list after the filters above, so the task does not succeed
        // when IgnoreSelf or the person filters leave it empty.
        _actIsCompleted = _sharedAiComp.Value.Count > 0;
    }

    private bool AddToList(NpcBase npc)
    {
        // Players are recognized by the Clip name prefix "Player".
        if (npc.GetNpcCompsData().Clip.name.StartsWith("Player") && IgnorePlayer) return false;
        if (npc.StatusData.IsSpecial && IgnoreSpecial) return false;
        // The checks short-circuit from left to right, so the raycast in CheckVisible runs only
        // for NPCs that already pass distance and status. Returning true only on acceptance is
        // what lets SaveType One stop the loop.
        if (CheckDistance(npc.GetNpcCompsData().Clip) && CheckForStatus(npc) && CheckVisible(npc) && CheckModStatus(npc))
        {
            _aiCompList.Add(npc.BaseAiComp);
            return true;
        }

        return false;
    }

    private bool CheckVisible(NpcBase npcToCheck)
    {
        // With visibility checks off, every NPC passes.
        if(CheckVisibility == false) return true;

        // The reference NPC is the first entry of the fixed "NpcBaseScript" variable, not of
        // NpcCacheTarget.
        var aiComp = (SharedNpcBaseAi) Owner.GetVariable("NpcBaseScript");
        if (aiComp == null || aiComp.Value.First() == null) return false;
        // Passes only when the raycast helper returns true for the line from the reference NPC's
        // ray position to the candidate's, and PropperDirection also accepts the candidate's
        // position relative to the reference NPC.
        if (Assets.Scripts.Core.RayCaster.RaycastHelper.RaycastPingOneObject(aiComp.Value.First().Npc.GetReyCastPosition(),
            npcToCheck.GetReyCastPosition(),
            npcToCheck.GetNpcCompsData().Clip.transform, 
            6656) && NpcController.PropperDirection(aiComp.Value.First().Npc, npcToCheck.GetNpcCompsData().Clip.transform.position))
        {
            return true;
        }

        return false;
    }

    private bool CheckForStatus(NpcBase npc)
    {
        // An empty list passes; otherwise every listed status must hold.
        if (CompareToStatusList.Count == 0) return true;

        foreach (var execStatus in CompareToStatusList)
        {
            if (NpcStatusDataController.CompareToStatus(npc, execStatus) == false)
            {
                return false;
            }
        }

        return true;
    }

    private bool CheckModStatus(NpcBase npc)
    {
        // Same rule as CheckForStatus: empty passes, otherwise every modifier must match.
        if (CompareToStatusModList.Count == 0) return true;

        foreach (var execStatus in CompareToStatusModList)
        {
            if (NpcStatusDataController.CompareToStatusMod(npc, execStatus) == false)
            {
                return false;
            }
        }

        return true;
    }

    private bool CheckDistance(GameObject targetToCheck)
    {
        var aiComp = (SharedNpcBaseAi) Owner.GetVariable("NpcBaseScript");
        // Without a reference NPC or a target object, every distance check fails, even with
        // DistanceE.No.
        if (aiComp == null || targetToCheck == null || aiComp.Value == null || aiComp.Value.Count <= 0)
            return false;

        var npc = aiComp.Value[0].Npc;
        GameObject posObject = null;
        if (DistanceStartFrom == GetDistanceFromE.Self)
        {
            posObject = npc.GetNpcCompsData().Clip;
        }
        else
        {
            // CurrentTarget measures from the reference NPC's current target, and the check fails
            // when there is none.
            TargetMono target = npc.GetCurrentTarget();
            if (target != null)
            {
                posObject = target.gameObject;
            }
        }

        if (posObject == null) return false;

        // No skips the measurement but still needs the reference position found above.
        if (DistanceCheckType == DistanceE.No) return true;
        if (DistanceCheckType == DistanceE.MoreThen)
        {
            // Vector2.Distance ignores z. Example: positions (0,0) and (3,4) with DistanceVar 5
            // give a distance of 5, which passes neither MoreThen nor LessThen because both
            // compare strictly.
            return Vector2.Distance(posObject.transform.position, targetToCheck.transform.position) > DistanceVar;
        }

        if (DistanceCheckType == DistanceE.LessThen)
        {
            var distance = Vector2.Distance(posObject.transform.position, targetToCheck.transform.position);
            return distance < DistanceVar;
        }

        return false;
    }

    public override TaskStatus OnUpdate()
    {
        // The result is fixed in OnStart, so an empty list keeps the task Running until it is
        // started again.
        if (_actIsCompleted) return TaskStatus.Success;
        return TaskStatus.Running;
    }
}
