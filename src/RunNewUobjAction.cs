/*
 * Runs one action on the UObjectsController's list of teleports to lock, once for each NPC in the
 * behavior tree's shared NPC list, and turns the outcome into a task status. OnStart applies the
 * action through ProcessNpc, which sets either a success flag or a failure flag, and OnUpdate
 * reports them, with success checked first.
 */
using Assets.Runtime.Variables;
using BehaviorDesigner.Runtime.Tasks;
using System;
using System.Collections.Generic;
using System.Linq;

[TaskCategory("UObject")]
public class RunNewUObjAction : Conditional
{
    #region AI

    /// <summary>
    /// Values are explicit and start at 1, so 0 matches no member; act is initialised to
    /// LockFirstClosableTelport.
    /// </summary>
    public enum ActionUobjE
    {
        SetClosableTeleportAsTarget = 1,
        LockFirstClosableTelport = 2,
        IsClosableTeleportCntZero = 3
    }

    public string NpcCacheVar = "NpcBaseScript";

    public ActionUobjE act = ActionUobjE.LockFirstClosableTelport;

    private bool _actIsCompleted;
    private bool _actIsCompletedFailed;
    SharedNpcBaseAi _sharedAiComp;

    List<NpcBaseAi> _aiCompList = new List<NpcBaseAi>();

    NpcBaseAi _sourceNpcComp;

    public override void OnAwake()
    {
        _sourceNpcComp = this.gameObject.GetComponent<NpcBaseAi>();
        _sharedAiComp = (SharedNpcBaseAi)Owner.GetVariable(NpcCacheVar);
        if (_sharedAiComp != null)
        {
            _aiCompList = _sharedAiComp.Value;
        }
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
        // Logged once per listed NPC, before its action runs.
        UnityEngine.Debug.Log("UObjectsController.GetTeleportsToLockList().Count=" + Assets.Scripts.Controllers.UObjects.UObjectsController.GetTeleportsToLockList().Count);
        if (act == ActionUobjE.SetClosableTeleportAsTarget)
        {
            // Nothing is removed here, so every listed NPC gets the same first teleport as its
            // target; with an empty teleport list the NPC keeps its target and the task still
            // succeeds.
            var t = Assets.Scripts.Controllers.UObjects.UObjectsController.GetTeleportsToLockList().FirstOrDefault();
            if(t != null)
            {
                npcAi.Npc.SetDynamicTarget(t.Clip);
            }
            _actIsCompleted = true;
        }
        else if (act == ActionUobjE.LockFirstClosableTelport)
        {
            // Runs once per NPC, so each listed NPC locks and removes one more teleport: with 3
            // teleports queued and 2 NPCs, the first two are locked and 1 remains.
            if(Assets.Scripts.Controllers.UObjects.UObjectsController.GetTeleportsToLockList().Count > 0)
            {
                Assets.Scripts.Controllers.UObjects.UObjectsController.GetTeleportsToLockList()[0].SetLocked(true);
                Assets.Scripts.Controllers.UObjects.UObjectsController.GetTeleportsToLockList().RemoveAt(0);
            }
            _actIsCompleted = true;
        }   
         else if (act == ActionUobjE.IsClosableTeleportCntZero)
        {
            // Reads the list without changing it; a non-empty list sets the failure flag rather
            // than completing.
            if(Assets.Scripts.Controllers.UObjects.UObjectsController.GetTeleportsToLockList().Count <= 0)
            {
                _actIsCompleted = true;
            }
            else
            {
                _actIsCompletedFailed = true;
            }
        }
    }

    #endregion

    public override void OnStart()
    {
        _actIsCompleted = false;
        ProcessList(_aiCompList);
    }

    public override TaskStatus OnUpdate()
    {
        if (_actIsCompleted)
        {
            return TaskStatus.Success;
        }
        else if (_actIsCompletedFailed)
        {
            return TaskStatus.Failure;
        }

        return TaskStatus.Running;
    }
}
