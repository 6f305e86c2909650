/*
 * Runs one configured action on every NPC AI in a list shared through the behavior tree, and
 * reports the outcome as a Behavior Designer task. OnAwake reads that list from the tree variable
 * named by NpcCacheVar and keeps the NpcBaseAi on this task's own game object. OnStart clears the
 * completion flag and applies the action to each listed NPC through ProcessNpc. Most actions set
 * the flag at once, while a few set it from a callback, so OnUpdate keeps returning Running until
 * then. All listed NPCs share the one completion flag.
 */
using Assets.Runtime.Variables;
using BehaviorDesigner.Runtime.Tasks;
using System.Collections.Generic;

[TaskCategory("NpcAi")]
public class RunNewAiAction : Conditional
{
    #region AI

    /// <summary>
    /// Values follow declaration order, so inserting a member shifts every later value, including
    /// those noted in the trailing comments.
    /// </summary>
    public enum ActionE
    {
        CallCops,
        CalmDown,
        CoverBody,
        GoToCurrNode,
        SearchNearbyBodies,
        LaunchIteratedBodySearch,
        ArrestAttack,
        PrepareForArrest,

        PickBody,
        PlayPickedBodyAnimation,
        DriveAwayCop,
        LaunchWinGameStar,

        FlipBody,
        DropCarriedBody,
        ChangeCopTargetToPlayer,
        StunNpc,
        TargetSelfToNextBody,
        GenerateInvisibleItemSpawner,
        RemoveInvisibleItemSpawner,
        HideNpc,
        GenerateTrap,
        LaunchIteratedSuspSearch,
        KillNpc,
        TeleportNpc,
        UpdateSpecEffect,
        FlipBodyRight,
        FlipBodyLeft,
        StopNpcLogic,
        DriveAwayNpc,
        DestructNpc,
        StopNpcChains,
        ChangeCoptargetToCache,
        PointToKiller,
        AddEscapePoints, //33
        HideWinStar,
        SetSpecial,
        BagNpc,
        SpawnGarbage, //37
        ReactToUobjects,
        SpawnPee,         //39
        ShowCensore, //40
        HideCensore,
        HideFace,
        ShowFace
    }


    /// <summary>
    /// Selects the branch ProcessNpc takes for every listed NPC; each member has its own branch
    /// there.
    /// </summary>
    public ActionE act;

    /// <summary>
    /// Set by ProcessNpc, either directly or from an action's callback; OnStart clears it, and
    /// OnUpdate reports Running while it is false.
    /// </summary>
    private bool _actIsCompleted;
    private SharedNpcBaseAi _sharedAiComp;

    public string NpcCacheVar = "NpcBaseScript";
   
    /// <summary>
    /// Starts empty, so if the tree variable is missing OnStart processes nothing and the task
    /// stays Running.
    /// </summary>
    List<NpcBaseAi> _aiCompList = new List<NpcBaseAi>();

    /// <summary>
    /// PickBody uses this component as the NPC doing the picking, while the listed NPC is the body
    /// picked.
    /// </summary>
    NpcBaseAi _sourceNpcComp;
    
    bool _result = true;
    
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

    /// <summary>
    /// Applies act to one NPC through a chain of comparisons; every branch ends by setting the
    /// shared flag, immediately or once the NPC's action calls back.
    /// </summary>
    void ProcessNpc(NpcBaseAi npcAi)
    {
        if (act == ActionE.CallCops)
        {
            npcAi.CallCopAct();
            _actIsCompleted = true;
        }
        else if(act == ActionE.CalmDown)
        {
            _actIsCompleted = true;
        }
        else if(act == ActionE.CoverBody)
        {
            // Completion comes from the callback, so the task stays Running until covering
            // finishes; with several listed NPCs the first callback to fire completes the task for
            // all of them.
            npcAi.CoverBody(() =>
            {
                _actIsCompleted = true;
            });
        }
        else if(act == ActionE.GoToCurrNode)
        {
            // Like CoverBody, completion waits for the movement callback.
            npcAi.Npc.GoToDynamicTarget(() =>
            {
                _actIsCompleted = true;
            });
        }
        else if(act == ActionE.SearchNearbyBodies)
        {
            npcAi.SearchBody();
            _actIsCompleted = true;
        }
        else if(act == ActionE.LaunchIteratedBodySearch)
        {
            npcAi.Npc.StatusData.CanSearchBodies = true;
            _actIsCompleted = true;
        }
        else if (act == ActionE.TargetSelfToNextBody)
        {
            npcAi.TargetSelfToNextBody();
            _actIsCompleted = true;
        }
        else if(act == ActionE.PrepareForArrest)
        {
            npcAi.PrepareForArrestNpcAct();
            _actIsCompleted = true;
        }
        else if (act == ActionE.LaunchWinGameStar)
        {
            npcAi.Npc.ActivateWinStar(true);
            _actIsCompleted = true;
        }
        else if(act == ActionE.HideWinStar)
        {
            npcAi.Npc.ActivateWinStar(false);
            _actIsCompleted = true;
        }
        else if(act == ActionE.SetSpecial)
        {
            npcAi.Npc.StatusData.IsSpecial = true;
            _actIsCompleted = true;
        }
        else if (act == ActionE.ArrestAttack)
        {
            npcAi.ArrestAttack(() =>
            {
                _actIsCompleted = true;
            });
        }
        else if(act == ActionE.ChangeCoptargetToCache)
        {
            npcAi.ChangeCopCurrTargetToSelf();
            _actIsCompleted = true;
        }
        else if(act == ActionE.PickBody)
        { 
            // Without a caster there is nothing to do the picking, so the action completes at once
            // with a warning instead of waiting on a callback.
            if(_sourceNpcComp == null)
            {
                _actIsCompleted = true;
                UnityEngine.Debug.Log("Warning: Can't find caster npc component");
                return;
            }
            // An NPC found in its own shared list is skipped the same way, since it would be
            // picking itself up.
            if(_sourceNpcComp == npcAi)
            {
                _actIsCompleted = true;
                UnityEngine.Debug.Log("Warning: Can't preform PickBody to self");
                return;
            }

            // The caster performs the pick with the listed NPC's Npc as the body; with two listed
            // NPCs the caster is asked to pick both, and whichever callback fires first completes
            // the task.
            _sourceNpcComp.PickBodyAct(()=>
            {
                _actIsCompleted = true;
                   }, npcAi.Npc);
        }
        else if(act == ActionE.PlayPickedBodyAnimation)
        {
            npcAi.PlayArrestTargetAnimationAct();
            _actIsCompleted = true;
        }
        else if(act == ActionE.DriveAwayCop)
        {
            npcAi.DriveAwayInCarAct();
            _actIsCompleted = true;
        }            
        else if(act == ActionE.DriveAwayNpc)
        {
            _actIsCompleted = true;
        }
        else if(act == ActionE.ChangeCopTargetToPlayer)
        {
            _actIsCompleted = true;
        }
        else if(act == ActionE.LaunchIteratedSuspSearch)
        {
            _actIsCompleted = true;
        }
        else if (act == ActionE.DropCarriedBody)
        {
            npcAi.DropCarriedBody();
            _actIsCompleted = true;
        }
        else if (act == ActionE.StunNpc)
        {
            npcAi.StoonNpc(200);
            _actIsCompleted = true;
        }
        else if (act == ActionE.FlipBody)
        {
            // Rotates by 180 degrees around z relative to the current angle, so two FlipBody runs
            // return the clip to where it began; FlipBodyRight and FlipBodyLeft set an absolute
            // angle of 0 or 180 instead.
            npcAi.Npc.GetNpcCompsData().Clip.transform.Rotate(0, 0, 180);
            _actIsCompleted = true;
        }  
         else if (act == ActionE.FlipBodyRight)
        {
            npcAi.Npc.GetNpcCompsData().Clip.transform.localEulerAngles = new UnityEngine.Vector3(0, 0, 0);
            _actIsCompleted = true;
        } 
        else if (act == ActionE.FlipBodyLeft)
        {
            npcAi.Npc.GetNpcCompsData().Clip.transform.localEulerAngles = new UnityEngine.Vector3(0, 0, 180);
            _actIsCompleted = true;
        } 
         else if (act == ActionE.GenerateInvisibleItemSpawner)
        {
            _actIsCompleted = true;
        } 
        else if (act == ActionE.RemoveInvisibleItemSpawner)
        {
            npcAi.RemoveInvisibleItemSpawner();
            _actIsCompleted = true;
        } 
        else if(act == ActionE.HideNpc)
        {
            // Both the NPC's colliders and its visual clip are turned off.
            Assets.Scripts.Controllers.Npc.NpcController.SetCollidersActive(npcAi.Npc, false);
            npcAi.Npc.GetNpcCompsData().Clip.SetActive(false);
            _actIsCompleted = true;
        } 
        else if(act == ActionE.GenerateTrap)
        {
            npcAi.GenerateTrap();
            _actIsCompleted = true;
        } 
        else if (act == ActionE.KillNpc)
        {
            // Kill runs before KilledWithAccident is set, so whatever Kill does sees the flag's
            // earlier value.
            npcAi.Npc.Kill();
            npcAi.Npc.StatusData.KilledWithAccident = true;
            _actIsCompleted = true;
        } 
         else if (act == ActionE.PointToKiller)
        {
            npcAi.PointToTarget(Assets.Scripts.Controllers.Game.GameController.Instance.PoliceArrestNpc);
            _actIsCompleted = true;
        }
        else if(act == ActionE.TeleportNpc)
        {
            Assets.Scripts.Controllers.Npc.NpcController.TeleportNpc(npcAi);
            _actIsCompleted = true;
        }
        else if(act == ActionE.UpdateSpecEffect)
        {
            npcAi.Npc.UpdateSpecEffect();
            _actIsCompleted = true;
        }
        else if (act == ActionE.StopNpcLogic)
        {
            // Unlike StopNpcChains, this passes true to StopAllChains and also stops the NPC's
            // behavior tree.
            npcAi.StopAllChains(true);
            Assets.Scripts.Npc.BehaviourController.StopBehavior(npcAi.BehaviourTree);
            _actIsCompleted = true;
        }
        else if (act == ActionE.DestructNpc)
        {
            Assets.Scripts.Controllers.Npc.NpcController.DestructNpc(npcAi.Npc);
            _actIsCompleted = true;
        }
        else if (act == ActionE.StopNpcChains)
        {
            npcAi.StopAllChains();
            _actIsCompleted = true;
        }
        else if (act == ActionE.AddEscapePoints)
        {
            _actIsCompleted = true;
        }
        else if (act == ActionE.BagNpc)
        {
            UnityEngine.Debug.Log("Bag: " + npcAi.Npc.Face.gameObject.name);
            // Chains are stopped and the Stand animation started before the NPC is marked dead,
            // the fan count for its grade changed by -1 and its face covered by the body bag.
            npcAi.StopAllChains();
            npcAi.Npc.LaunchAnimation(Assets.Scripts.Npc.NpcBase.AnimationTypeE.Stand);
            npcAi.Npc.StatusData.IsDead = true;
            Assets.Scripts.Controllers.Game.PlayerDataController.ChangeFansCnt(npcAi.Npc.ParamsData.CurrentGrade, -1);
            npcAi.Npc.GetNpcCompsData().NpcBodyBag.CoverFace(npcAi.Npc); 
            _actIsCompleted = true;
        }  
        else if (act == ActionE.SpawnGarbage)
        {
            npcAi.DropGarbage();
            _actIsCompleted = true;
        }   
        else if (act == ActionE.SpawnPee)
        {
            npcAi.DropPee();
            _actIsCompleted = true;
        }
        else if (act == ActionE.ReactToUobjects)
        {
            Assets.Scripts.Controllers.Npc.NpcController.ReactToUobjectsStats(npcAi.Npc, 50);
            _actIsCompleted = true;
        }
        else if(act == ActionE.ShowCensore)
        {
            npcAi.Npc.ShowSignCensored(true);
            _actIsCompleted = true;
        }  
        else if (act == ActionE.HideCensore)
        {
            npcAi.Npc.ShowSignCensored(false);
            _actIsCompleted = true;
        }  
        else if(act == ActionE.ShowFace)
        {
            npcAi.Npc.Face.gameObject.SetActive(true);
            _actIsCompleted = true;
        }  
        else if(act == ActionE.HideFace)
        {
            npcAi.Npc.Face.gameObject.SetActive(false);
            _actIsCompleted = true;
        }  
    }

    #endregion

    public override void OnStart()
    {
        // Cleared first so that a rerun does not report the previous run's completion; synchronous
        // actions set it again within ProcessList, so the first OnUpdate already succeeds.
        _actIsCompleted = false;
        ProcessList(_aiCompList);
    }

    public override TaskStatus OnUpdate()
    {
        if (_actIsCompleted)
        {
            if (_result)
                return TaskStatus.Success;
            return TaskStatus.Failure;
        }

        // Reached while a callback-driven action is still in progress, or when the list is empty.
        return TaskStatus.Running;
    }
}
