/*
 * Drives one NPC's reactions on top of a BehaviorDesigner tree: it swaps the tree's external
 * behaviors, and it reacts to spotted bodies and killers by fleeing, calling the police or
 * pointing a cop at a suspect. It also handles body carrying, arrest, stun and the spawning of
 * world objects at the NPC's position. Init must run first, because it binds this component to its
 * NpcBase and back, and almost every method reads this.Npc afterwards. Many actions are chains of
 * sprite-animator callbacks (AnimationEventTriggered, then AnimationCompleted) or delayed tasks
 * queued on FrameCreator, so the code that runs later finds the state these methods left behind.
 * StopAllChains and Destruct are the points that clear those callbacks and references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Assets.Scripts.Npc;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Core;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.RayCaster;
using BehaviorDesigner.Runtime;
using Assets.Scripts.Item;
using Pathfinding;
using Holoville.HOTween;
using Assets.Scripts.SceneObjects;

[Serializable]
public class NpcBaseAi : MonoBehaviour
{

    /// <summary>
    /// Animator of the child object named "Message" under the NPC's Face; it stays null when Init
    /// finds no such child.
    /// </summary>
    protected tk2dSpriteAnimator MessageAnim;

    public Assets.Scripts.Npc.NpcBase Npc;
    public BehaviorDesigner.Runtime.BehaviorTree BehaviourTree;
    public ExternalBehavior _defaultBehavior;
    public ExternalBehavior _startBehavior;

    /// <summary>
    /// Four single status-mod slots, each written by its Set method and read back by its get
    /// method; this class never reads them itself.
    /// </summary>
    private Assets.Scripts.Npc.NpcStatusDataController.StatusModE FoodMod;
    private Assets.Scripts.Npc.NpcStatusDataController.StatusModE MoodMod;
    private Assets.Scripts.Npc.NpcStatusDataController.StatusModE DecorMod;
    private Assets.Scripts.Npc.NpcStatusDataController.StatusModE PersonMod;
    /// <summary>
    /// Accumulated self mods, kept free of duplicates by AddSelfMod; GetSelfMods hands out this
    /// same list, so callers who change it change this state.
    /// </summary>
    private List<Assets.Scripts.Npc.NpcStatusDataController.StatusModE> SelfActiveModes = new List<Assets.Scripts.Npc.NpcStatusDataController.StatusModE>();

    public bool TriggerActionComplete;
    public bool TriggerActionResult;

    private Assets.Scripts.Npc.NpcBase _aggressionTarget;

    /// <summary>
    /// Binds both ways (Npc.BaseAiComp = this), which later code relies on when it reaches other
    /// NPCs' AI through npc.BaseAiComp. It also picks up the BehaviorTree component already on the
    /// object, if one is there.
    /// </summary>
    public virtual void Init(Assets.Scripts.Npc.NpcBase npc)
    {
        if (npc == null)
        {
            Debug.Log(this.gameObject.name);
        }
        this.Npc = npc;
        this.Npc.BaseAiComp = this;
        var messageObj = GOManager.GetChildByName(this.Npc.Face.gameObject, "Message");
        // The Message child is optional; without it MessageAnim keeps its previous value, which is
        // null on a fresh component.
        if (messageObj != null) this.MessageAnim = messageObj.GetComponent<tk2dSpriteAnimator>();
        this.BehaviourTree = this.gameObject.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>();
    }

    public void SetFoodMod(Assets.Scripts.Npc.NpcStatusDataController.StatusModE modFood)
    {
        this.FoodMod = modFood;
    }

    public void SetPersonMod(Assets.Scripts.Npc.NpcStatusDataController.StatusModE personMod)
    {
        this.PersonMod = personMod;
    }

    public void SetMoodMod(Assets.Scripts.Npc.NpcStatusDataController.StatusModE moodMod)
    {
        this.MoodMod = moodMod;
    }


    public void SetDecorMod(Assets.Scripts.Npc.NpcStatusDataController.StatusModE moodMod)
    {
        this.DecorMod= moodMod;
    }

    public Assets.Scripts.Npc.NpcStatusDataController.StatusModE getFoodMod()
    {
        return this.FoodMod;
    }

    public Assets.Scripts.Npc.NpcStatusDataController.StatusModE getMoodMod()
    {
        return this.MoodMod;
    }

    public Assets.Scripts.Npc.NpcStatusDataController.StatusModE getDecorMod()
    {
        return this.DecorMod;
    }

    public Assets.Scripts.Npc.NpcStatusDataController.StatusModE GetPersonMod()
    {
        return this.PersonMod;
    }

    public List<Assets.Scripts.Npc.NpcStatusDataController.StatusModE> GetSelfMods()
    {
        return this.SelfActiveModes;
    }

    /// <summary>
    /// Adds each incoming mod only when it is not already present, so passing [A, B] when the list
    /// holds [A] leaves [A, B]; an empty input list changes nothing.
    /// </summary>
    public void AddSelfMod(List<Assets.Scripts.Npc.NpcStatusDataController.StatusModE> mods)
    {
        foreach (var mod in mods)
        {
            if (!this.SelfActiveModes.Contains(mod)) this.SelfActiveModes.Add(mod);
        }
    }

    /// <summary>
    /// Feeds every mod of the NPC's current target into its status data; the current target must be
    /// non-null here, since its item mod list is read without a check.
    /// </summary>
    public void ReactToModNodes()
    {
        foreach (var mod in this.Npc.GetCurrentTarget().GetItemModList())
        {
            this.Npc.StatusData.ReactToMod(mod);
        }
    }

    /// <summary>
    /// Creates a BehaviorTree component when none exists yet, then chooses what to start: startBeh
    /// if given, otherwise defaultBeh, otherwise nothing.
    /// </summary>
    public void SetupBehaviours(ExternalBehavior startBeh, ExternalBehavior defaultBeh)
    {
        if (this.BehaviourTree == null) this.BehaviourTree = this.gameObject.AddComponent<BehaviorDesigner.Runtime.BehaviorTree>();

        this._defaultBehavior = defaultBeh;
        // _startBehavior falls back to the default, so LaunchStartBeh replays the default tree
        // when no start behavior was supplied.
        this._startBehavior = this._defaultBehavior;

        if (startBeh != null)
        {
            this.BehaviourTree.ExternalBehavior = startBeh;
            this._startBehavior = startBeh;
            this.BehaviourTree.Start();
        }

        else if (this._defaultBehavior != null)
        {
            this.BehaviourTree.ExternalBehavior = this._defaultBehavior;
            this.BehaviourTree.Start();
        }

        // Set after the possible Start call, so the tree is not restarted automatically when the
        // object is re-enabled later; behavior changes go through BehaviourController instead.
        this.BehaviourTree.StartWhenEnabled = false;

    }

    /// <summary>
    /// Scheduled by StartPointingTask; pointing stops once no one is being arrested or the arrest
    /// target is already arrested, otherwise the NPC keeps pointing.
    /// </summary>
    public void CheckIfStopPointing()
    {
        if (GameController.Instance.PoliceArrestNpc == null || GameController.Instance.PoliceArrestNpc.StatusData.IsArrested)
        {
            // The random delay, Random.Range(1, 30) with int arguments, gives 1 to 29, so several
            // pointing NPCs do not all resume on the same tick. The lambda checks Npc for null
            // because Destruct may have run before the task fires.
            FrameCreator.AddDelayedTask(() =>  { if (this.Npc == null) return; this.StopAllChains(); BehaviourController.LoadAndRunTree(this, BehaviourController.TreeBehE.DefaultForAllBeh); }, UnityEngine.Random.Range(1, 30), "DefaultForAllBeh");
        }
    }

    /// <summary>
    /// Returns true only when a current target exists and carries its own behavior tree, which then
    /// replaces this NPC's tree; otherwise nothing changes and the caller gets false.
    /// </summary>
    public bool LaunchCurrTargetBeh()
    {
        if (this.Npc.GetCurrentTarget() != null && this.Npc.GetCurrentTarget().BehTree != null)
        {
            BehaviourController.RunNewBehTree(this, this.Npc.GetCurrentTarget().BehTree);
            return true;
        }
        return false;
    }

    public void LaunchStartBeh()
    {
        BehaviourController.RunNewBehTree(this, this._startBehavior);
    }

    public void LaunchDefaultBeh()
    {
        BehaviourController.RunNewBehTree(this, this._defaultBehavior);
    }

    public void LaunchDefaultForAllBeh()
    {
        BehaviourController.LoadAndRunTree(this, BehaviourController.TreeBehE.DefaultForAllBeh);
    }

    #region ZOMBIE

    /// <summary>
    /// Loads the zombie tree first and then records the tree's resulting external behavior as the
    /// default, so a later LaunchDefaultBeh returns to zombie behavior rather than the original
    /// default.
    /// </summary>
    public void BecomeZombie()
    {
        BehaviourController.LoadAndRunTree(this, BehaviourController.TreeBehE.ZombieLive);
        SetDefaultBeh(BehaviourTree.ExternalBehavior);
        Npc.StatusData.IsStunable = false;
        Npc.StatusData.CanSearchBodies = false;
        Npc.StatusData.IsCreature = true;
        Npc.StatusData.IsBodyguard = false;
        Npc.StatusData.IsSpecial = false;
        Npc.StatusData.IsKillable = true;
        // Removes the melee immunity effect so that, together with IsKillable, the zombie can be
        // killed by melee.
        StatusEffectController.RemoveByTid(Npc, StatusEffectData.EffectTidE.MeleeWeaponsImmune);
    }

    /// <summary>
    /// Same pattern as BecomeZombie: the undead tree becomes the new default, but no status flags
    /// change.
    /// </summary>
    public void BecomeUndead()
    {
        BehaviourController.LoadAndRunTree(this, BehaviourController.TreeBehE.UndeadBeh);
        SetDefaultBeh(BehaviourTree.ExternalBehavior);
    }

    public void SetDefaultBeh(ExternalBehavior newBehavior)
    {
        this._defaultBehavior = newBehavior;
    }

    #endregion



    #region INVESTIGATION
    /// <summary>
    /// Rebuilds SpotedBodyList from scratch on each call, then routes by role: ordinary NPCs go
    /// through OnSpotedBody, while cops check each body for a killer themselves; players do
    /// neither.
    /// </summary>
    public void SearchBody()
    {
        // NPCs whose status forbids searching bodies leave their previous spotted list untouched.
        if (!Assets.Scripts.Npc.NpcStatusDataController.CompareToStatus(this.Npc, Assets.Scripts.Npc.NpcStatusDataController.StatusE.CanSearchBodies)) return;
        this.Npc.StatusData.SpotedBodyList.Clear();

        var playerCarriedBody = NpcController.GetPlayer().StatusData.CarriedBody;
        bool canCarryBodyUndetected = NpcController.GetPlayer().StatusData.CanCarryBodyUndetected;

        // Nearby NPCs with the CanBeFoundAsBody status within the NPC's spot radius, on layer mask
        // 512.
        var bodyNpcs =
            NpcController.GetNearbyNpcList(
                this.Npc,
                this.Npc.ParamsData.GetSpotBodiesRadius(),
                Assets.Scripts.Npc.NpcStatusDataController.StatusE.CanBeFoundAsBody, true, true, 512);
        foreach (var bodyNpc in bodyNpcs)
        {
            // Bodies already under investigation are skipped, so a body is not reported twice.
            if (bodyNpc.StatusData.UnderInvestigation) continue;
            // The body the player is carrying stays unseen only while the player has the
            // carry-undetected ability.
            if (canCarryBodyUndetected && playerCarriedBody == bodyNpc) continue;

            this.Npc.StatusData.SpotedBodyList.Add(bodyNpc);
        }

        // Cops never take this branch, so a cop does not flee or call the police on itself.
        if (this.Npc.StatusData.SpotedBodyList.Count > 0 && !this.Npc.StatusData.IsCop && !this.Npc.StatusData.IsPlayer)
        {
            OnSpotedBody(this.Npc.StatusData.SpotedBodyList);
        }
        else if (this.Npc.StatusData.IsCop && this.Npc.StatusData.SpotedBodyList.Count > 0)
        {
            foreach (var spottedBody in this.Npc.StatusData.SpotedBodyList)
            {
                var realKiller = this.SearchKiller(spottedBody);
                // When the player is found near a body, the cop switches its target to the player
                // instead of queueing the body for investigation.
                if (realKiller != null && realKiller.StatusData.IsPlayer)
                {
                    NpcController.Instance.ChangeCopCurrTarget(realKiller);
                    this.Npc.ShowVisionRayToTarget(realKiller.Face.gameObject);
                }
                else
                {
                    if (!spottedBody.StatusData.IsReportedToCops) this.Npc.ShowVisionRayToTarget(spottedBody.Face.gameObject); // замечать и визуально только тех трупов, ко которым не возвращались для отчета
                    GameController.Instance.AddInvestigationBody(spottedBody);
                }
            }
        }

        //NINJA
        if (!this.Npc.StatusData.IsSpecial && NpcController.GetPlayer().StatusData.PlayerType.Equals(NpcStatusData.PlayerTypeE.Ninja) && !NpcController.GetPlayer().StatusData.Invisible)
        {
            var npcAtDistance =
                NpcController.GetNearbyNpcList(
                    this.Npc,
                    this.Npc.ParamsData.GetSpotBodiesRadius(),
                    Assets.Scripts.Npc.NpcStatusDataController.StatusE.CanBeFoundAsKiller, true, true, 512);

            // FirstOrDefault yields null when the player is not among the nearby NPCs;
            // ReactionOnKiller returns at once on null, so nothing happens then.
            var player = npcAtDistance.FirstOrDefault(e => e.StatusData.IsPlayer);
            ReactionOnKiller(player);
        }
        //NINJA
    }

    /// <summary>
    /// Only the first body that can be investigated counts; the NPC drops its current chains and
    /// tree and stands still before reacting.
    /// </summary>
    private void OnSpotedBody(List<Assets.Scripts.Npc.NpcBase> bodiesList)
    {
        var bodyNpc = Assets.Scripts.Npc.NpcStatusDataController.GetFirstWithStatus(bodiesList, Assets.Scripts.Npc.NpcStatusDataController.StatusE.CanBeInvetigated);
        if (bodyNpc == null) return;
        this.StopAllChains();
        this.Npc.LaunchAnimation(Assets.Scripts.Npc.NpcBase.AnimationTypeE.Stand);

        BehaviourController.StopBehavior(this.BehaviourTree);
        Assets.Scripts.Npc.NpcBase realKiller = null;
        // The killer search runs only for a body that has not been reported yet; for a reported
        // body realKiller stays null and the NPC simply runs away.
        if (!bodyNpc.StatusData.IsReportedToCops)
        {
            realKiller = this.SearchKiller(bodyNpc);
            this.Npc.ShowVisionRayToTarget(bodyNpc.Face.gameObject); // замечать и визуально только трупы к которым не возвращались для отчета
        }

        if (realKiller == null)
        {
            if (!bodyNpc.StatusData.IsReportedToCops)
            {
                // Police count as already involved when a cop exists, a police vehicle is on the
                // way or some NPC is calling them; then the witness flees, otherwise it becomes
                // the caller.
                if (Assets.Scripts.Controllers.Npc.NpcController.GetCop() != null
                    || Assets.Scripts.Controllers.UObjects.NpcVehicleController.Instance.CheckIfPoliceIsOnTheWay()
                    || Assets.Scripts.Controllers.Npc.NpcController.IsSomeoneCallingCops()
                    )
                {
                    this.Npc.ShowVisionRayToTarget(bodyNpc.Face.gameObject); // замечать и визуально только трупы к которым не возвращались для отчета
                    GameController.Instance.AddInvestigationBody(bodyNpc);
                    this.RunAwaywithScream();
                    // Either way the witness's suspicion rises by 30, the same amount
                    // ReactionOnKiller applies.
                    NpcController.ChangeSuspicionVal(this.Npc, 30);
                }
                else
                {
                    this.Npc.StatusData.IsCallingCops = true;
                    this.StartCallPoliceBeh();
                    NpcController.ChangeSuspicionVal(this.Npc, 30);
                }
            }
            else this.RunAwaywithScream();
        }
        else
        {
            this.ReactionOnKiller(realKiller);
        }
        // Set on every path past the early return, so the next witness of this body skips the
        // killer search and only flees.
        bodyNpc.StatusData.IsReportedToCops = true;

    }
    #endregion


    #region KillerReaction

    /// <summary>
    /// Special NPCs ignore killers. The killer is stored in SpotedKiller so that CallCopAct can
    /// later pass it to the cop.
    /// </summary>
    public void ReactionOnKiller(Assets.Scripts.Npc.NpcBase killerNpc)
    {
        if (killerNpc == null || Npc.StatusData.IsSpecial) return;

        NpcController.ChangeSuspicionVal(this.Npc, 30);

        this.Npc.StatusData.SpotedKiller = killerNpc;

        // Same police check as OnSpotedBody: with police involved the witness incites nearby NPCs
        // and runs to report, otherwise it incites them and starts calling the police.
        if (Assets.Scripts.Controllers.Npc.NpcController.GetCop() != null 
            || Assets.Scripts.Controllers.UObjects.NpcVehicleController.Instance.CheckIfPoliceIsOnTheWay()
            || Assets.Scripts.Controllers.Npc.NpcController.IsSomeoneCallingCops()
            )
        {
            this.Npc.ShowVisionRayToTarget(killerNpc.Face.gameObject);
            this.LaunchAggressionToNpc(killerNpc);
            this.RunToReportKillerForCop(killerNpc);
        }
        else
        {
            if (killerNpc.Face != null)
            {
                this.Npc.ShowVisionRayToTarget(killerNpc.Face.gameObject);
                this.LaunchAggressionToNpc(killerNpc);
            }
            this.Npc.StatusData.IsCallingCops = true;
            this.StartCallPoliceBeh();
        }

    }



    #region AGGRESSION

    /// <summary>
    /// Collects other aggression-capable NPCs near the killer and makes some of them attack after
    /// staggered delays; the killer needs a Clip, since distances are measured between Clip
    /// positions.
    /// </summary>
    private void LaunchAggressionToNpc(Assets.Scripts.Npc.NpcBase targetNpc)
    {
        if (targetNpc == null || targetNpc.GetNpcCompsData().Clip == null) return;

        var nearNpcList = new List<Assets.Scripts.Npc.NpcBase>();
        foreach (var npc in Assets.Scripts.Controllers.Npc.NpcController.GetNpcList())
        {
            // Each candidate must not be this witness or the killer itself, must be within 40
            // units of the killer, and must be both findable as a killer and able to act
            // aggressively toward NPCs.
            if (npc.BaseAiComp != this &&
                npc != targetNpc &&
                Vector2.Distance(targetNpc.GetNpcCompsData().Clip.transform.position, npc.GetNpcCompsData().Clip.transform.position) < 40f &&
                Assets.Scripts.Npc.NpcStatusDataController.CompareToStatus(npc, Assets.Scripts.Npc.NpcStatusDataController.StatusE.CanBeFoundAsKiller) &&
                Assets.Scripts.Npc.NpcStatusDataController.CompareToStatus(npc, Assets.Scripts.Npc.NpcStatusDataController.StatusE.CanAggressionToNpc))
            {
                nearNpcList.Add(npc);
                // The check runs after the Add, so the list stops at 6 NPCs, not 5.
                if (nearNpcList.Count > 5) break;
            }
        }

        int delay = 0;

        foreach (var nearNpc in nearNpcList)
        {
            // Random.Range(1, 4) with ints returns 1, 2 or 3, so each NPC joins with a chance of
            // two in three, and only when at least 3 candidates were found. Example: 4 candidates
            // rolling 2, 1, 3, 3 get delays 15, 30 and 45, and the second is skipped.
            var rnd = UnityEngine.Random.Range(1, 4);
            if (rnd >= 2 && nearNpcList.Count > 2)
            {
                delay = delay + 15;
                DelayedAggression(nearNpc, targetNpc, delay);
            }
        }

    }


    /// <summary>
    /// Static because it only works on the NPCs passed in. When the delay runs out it switches
    /// srcNpc to the AggressiveWitness tree and gives it a one-item "Target" list holding the
    /// killer's AI.
    /// </summary>
    private static void DelayedAggression(Assets.Scripts.Npc.NpcBase srcNpc, Assets.Scripts.Npc.NpcBase targetNpc, int cnt)
    {
        FrameCreator.AddDelayedTask(() =>  {
            var targets = new List<NpcBaseAi>();
            targets.Add(targetNpc.BaseAiComp);
            BehaviourController.LoadAndRunTree(srcNpc.BaseAiComp, BehaviourController.TreeBehE.AggressiveWitness);
            // Set after LoadAndRunTree so the value goes into the newly loaded tree's variables
            // rather than the tree being replaced.
            srcNpc.BaseAiComp.BehaviourTree.SetVariableValue("Target", targets);
        }, cnt, "DelayedAggression");
    }



    /// <summary>
    /// Loads the run-to-report tree and then fills its "Killer" variable; this.Npc.BaseAiComp is
    /// this component, because Init binds it that way.
    /// </summary>
    private void RunToReportKillerForCop(Assets.Scripts.Npc.NpcBase targetNpc)
    {
        BehaviourController.LoadAndRunTree(this, BehaviourController.TreeBehE.RuntoReportForCop);
        var targets = new List<NpcBaseAi>();
        targets.Add(targetNpc.BaseAiComp);
        this.Npc.BaseAiComp.BehaviourTree.SetVariableValue("Killer", targets);
    }

    #endregion


    private void RunAwaywithScream()
    {
        // Random delay of 1 to 99 so witnesses of the same scene do not all start fleeing at the
        // same moment.
        FrameCreator.AddDelayedTask(() => {
            BehaviourController.LoadAndRunTree(this, BehaviourController.TreeBehE.RunAwayFromCrimeBeh);

        }, UnityEngine.Random.Range(1, 100), "RunAwaywithScream");
        
    }

    private void StartCallPoliceBeh()
    {
        BehaviourController.LoadAndRunTree(this, BehaviourController.TreeBehE.CallCopsBeh);
    }

    #endregion



    #region COP
    /// <summary>
    /// Runs when calling the police finishes: clears the calling flag, allows body searches again
    /// and moves every spotted body into the shared investigation list.
    /// </summary>
    public void CallCopAct()
    {
        this.Npc.StatusData.IsCallingCops = false;
        this.Npc.StatusData.CanSearchBodies = true;
        foreach (var body in this.Npc.StatusData.SpotedBodyList)
        {
            GameController.Instance.AddInvestigationBody(body);
        }
        this.Npc.StatusData.SpotedBodyList.Clear();

        if (NpcController.GetCop() != null)
        {
            // With a cop already present, the spotted killer is passed on only when it differs
            // from the current arrest target; otherwise SpotedKiller is left set.
            if (this.Npc.StatusData.SpotedKiller != GameController.Instance.PoliceArrestNpc)
            {
                NpcController.Instance.ChangeCopCurrTarget(this.Npc.StatusData.SpotedKiller);
                this.Npc.StatusData.SpotedKiller = null;
            }
        }
        else
        {
            // With no cop present, a police vehicle with one Cop passenger is summoned, and it
            // drives away once all the NPCs it spawned are gone (null).
            NpcController.Instance.ChangeCopCurrTarget(this.Npc.StatusData.SpotedKiller);
            GameController.Instance.ReSearchInvestigationList();

            var passengerAiTypes = new List<NpcAiController.NpcAiTypeE>();
            passengerAiTypes.AddRange(Enumerable.Repeat(NpcAiController.NpcAiTypeE.Cop, 1));

            var policeCar = Assets.Scripts.Controllers.UObjects.NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.Police, passengerAiTypes);
            if (policeCar != null)
            {
                policeCar.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.OnAllSpawnedNpcNull, 0);
            }

           // Once more than 3 NPCs are reported but not yet covered, for example 4 bodies, an
           // ambulance check is triggered.
           var countReported = NpcController.GetNpcList().Count(e => NpcStatusDataController.CompareToStatus(e, NpcStatusDataController.StatusE.ReportedButNotCovered));
            if (countReported > 3)
            {
                GameController.Instance.CheckAmbulance();
            }

        }
    }

    #endregion COP



    #region ARREST

    /// <summary>
    /// Rotates this NPC's Clip so its right-facing side points at the target's Clip; it does
    /// nothing when either NPC or either Clip is missing.
    /// </summary>
    public void PointToTarget(Assets.Scripts.Npc.NpcBase target)
    {
        if (this.Npc == null || this.Npc.GetNpcCompsData().Clip == null || target == null || target.GetNpcCompsData().Clip == null) return;

        this.Npc.GetNpcCompsData().Clip.transform.rotation =
            GOManager.FaceObject(
                new Vector2(this.Npc.GetNpcCompsData().Clip.transform.position.x, this.Npc.GetNpcCompsData().Clip.transform.position.y),
                target.GetNpcCompsData().Clip.transform.position,
                GOManager.FacingDirection.RIGHT);
    }

    /// <summary>
    /// Marks the body covered and turns off its colliders. It falls back to the Dead animation when
    /// no CoverWithBag clip exists, and it runs act even when Npc is null.
    /// </summary>
    public void CoverBody(System.Action act)
    {
        if (this.Npc != null)
        {
            this.Npc.StatusData.IsCovered = true;
            NpcController.SetCollidersActive(this.Npc, false);
            if (this.Npc.GetNpcCompsData().AnimatorComp.GetClipByName(Assets.Scripts.Npc.NpcBase.AnimationTypeE.CoverWithBag.ToString()) != null)
            {
                this.Npc.LaunchAnimation(Assets.Scripts.Npc.NpcBase.AnimationTypeE.CoverWithBag);
            }

            else this.Npc.LaunchAnimation(Assets.Scripts.Npc.NpcBase.AnimationTypeE.Dead);
        }
        if (act != null) act();
    }




    /// <summary>
    /// Chooses the nearest investigation body that is reported but not covered, measured between
    /// Clip positions, and walks to it.
    /// </summary>
    public void TargetSelfToNextBody()
    {
        Assets.Scripts.Npc.NpcBase nextBody = null;
        var bodiesPositionSortList = new List<Assets.Scripts.Npc.NpcBase>();
        bodiesPositionSortList = new List<Assets.Scripts.Npc.NpcBase>(GameController.Instance.GetInvestigationBodyList().OrderBy(e => Vector3.Distance(e.GetNpcCompsData().Clip.transform.position, this.Npc.GetNpcCompsData().Clip.transform.position)));

        foreach (var body in bodiesPositionSortList)
        {
            if (Assets.Scripts.Npc.NpcStatusDataController.CompareToStatus(body, Assets.Scripts.Npc.NpcStatusDataController.StatusE.ReportedButNotCovered))
            {
                nextBody = body;
                break;
            }
        }

        // Taking the body out of the shared list means later calls, by this or any other NPC, will
        // not choose it again.
        if(nextBody != null) GameController.Instance.GetInvestigationBodyList().Remove(nextBody);

        if (nextBody != null) NpcController.SetNpcTarget(this.Npc, nextBody.GetNpcCompsData().Clip);
        else this.Npc.SetPathTarget(null);
    }

    /// <summary>
    /// Returns the player when the player is in line of sight near the body. Failing that, it
    /// returns the nearest visible NPC that can be found as a killer; the result is also stored in
    /// SpotedKiller, and null means no one was found.
    /// </summary>
    public Assets.Scripts.Npc.NpcBase SearchKiller(Assets.Scripts.Npc.NpcBase body)
    {
        // A victim of an accident counts as having no killer unless someone is carrying it.
        if (body.StatusData.KilledWithAccident && body.StatusData.CarryingNpc == null) return null;

        // Candidates are colliders within the spot-killer radius around the body, on layer mask
        // 512.
        var colliders = Physics.OverlapSphere(body.GetReyCastPosition(), this.Npc.ParamsData.GetSpotKillerRadius(), 512);

        var closestNpcColliders = new List<Assets.Scripts.Npc.NpcBase>();
        Assets.Scripts.Npc.NpcBase killer = null;

        // First pass: colliders of non-player NPCs in range (except this one) are switched off, so
        // the raycasts below can reach the player through a crowd.
        for (int i = 0; i < colliders.Length; i++)
        {
            if (this.gameObject.GetInstanceID() != colliders[i].gameObject.GetInstanceID())
            {
                var npc = NpcController.GetNpcFromObject(colliders[i].gameObject);
                if (npc != null && !npc.StatusData.IsPlayer)
                {
                    closestNpcColliders.Add(npc);
                    NpcController.SetCollidersActive(npc, false);
                }

            }
        }

        // The debug ray color turns red for the player check and back to yellow afterwards.
        RaycastHelper.RaycastColor = Color.red;
        for (int i = 0; i < colliders.Length; i++)
        {
            if (this.gameObject.GetInstanceID() != colliders[i].gameObject.GetInstanceID())
            {
                var npc = NpcController.GetNpcFromObject(colliders[i].gameObject);
                if (Assets.Scripts.Npc.NpcStatusDataController.CompareToStatus(npc, Assets.Scripts.Npc.NpcStatusDataController.StatusE.CanBeArrested))
                {
                    // The raycast runs from this NPC's ray point to the candidate's, on mask 6656,
                    // and counts only when it reaches that candidate's collider.
                    if (RaycastHelper.RaycastPingOneObject(this.Npc.GetReyCastPosition(), npc.GetReyCastPosition(), colliders[i].transform, 6656))
                    {
                        if (npc.StatusData.IsPlayer && !npc.StatusData.Invisible)
                        {
                            killer = npc;
                            break;
                        }
                    }
                }
            }
        }
        RaycastHelper.RaycastColor = Color.yellow;

        // Colliders are switched back on before any return, so a player found here leaves no NPC
        // without collisions.
        foreach (var npc in closestNpcColliders)
        {
            NpcController.SetCollidersActive(npc, true);
        }
        closestNpcColliders.Clear();

        this.Npc.StatusData.SpotedKiller = killer;
        if (killer != null) return killer;

        // Second occlusion pass: NPCs that cannot be arrested are switched off, so only arrestable
        // candidates can block or be hit by the rays below.
        for (int i = 0; i < colliders.Length; i++)
        {
            if (this.gameObject.GetInstanceID() != colliders[i].gameObject.GetInstanceID())
            {
                var npc = NpcController.GetNpcFromObject(colliders[i].gameObject);
                if (!Assets.Scripts.Npc.NpcStatusDataController.CompareToStatus(npc, Assets.Scripts.Npc.NpcStatusDataController.StatusE.CanBeArrested))
                {
                    closestNpcColliders.Add(npc);
                    NpcController.SetCollidersActive(npc, false);
                }
            }
        }


        var minDist = Mathf.Infinity;
        // The nearest visible killer-capable NPC within 35 units of the body wins. dist measures
        // body to candidate, so each candidate is compared by its own distance to the body.
        for (int i = 0; i < colliders.Length; i++)
        {
            if (this.gameObject.GetInstanceID() != colliders[i].gameObject.GetInstanceID())
            {
                var npc = NpcController.GetNpcFromObject(colliders[i].gameObject);

                if (Assets.Scripts.Npc.NpcStatusDataController.CompareToStatus(npc, Assets.Scripts.Npc.NpcStatusDataController.StatusE.CanBeFoundAsKiller))
                {
                    if (RaycastHelper.RaycastPingOneObject(this.Npc.GetReyCastPosition(), npc.GetReyCastPosition(), colliders[i].transform, 6656))
                    {
                        var dist = Vector2.Distance(body.GetReyCastPosition(), npc.GetReyCastPosition());
                        var bodyDistToKiller = Vector2.Distance(body.GetReyCastPosition(), npc.GetReyCastPosition());

                        if (dist < minDist && bodyDistToKiller < 35 && !npc.StatusData.Invisible)  
                        {
                            minDist = dist;
                            killer = npc;
                        }
                    }
                }
            }
        }

        // Restores the colliders disabled in the second pass; the list still holds them because it
        // was cleared after the first pass.
        foreach (var npc in closestNpcColliders)
        {
            NpcController.SetCollidersActive(npc, true);
        }
        this.Npc.StatusData.SpotedKiller = killer;
        if (killer != null) return killer;

        return null;
    }


    /// <summary>
    /// Picks a standing spot 20 units left of the target, else 20 units right, provided a sphere of
    /// radius 20 there overlaps nothing on mask 3072. Example: target (100, 50, 0) gives (80, 50,
    /// 0) if clear, otherwise (120, 50, 0), otherwise the target itself.
    /// </summary>
    private Vector3 TargetOffsetPlacement(Vector3 originalPosition)
    {
        var offsetPlLeftPos = new Vector3(originalPosition.x - 20, originalPosition.y, originalPosition.z);
        var offsetPlRightPos = new Vector3(originalPosition.x + 20, originalPosition.y, originalPosition.z);
        if (Physics.OverlapSphere(offsetPlLeftPos, 20, 3072).Length == 0)
        {
           return offsetPlLeftPos;
        }
        else if (Physics.OverlapSphere(offsetPlRightPos, 20, 3072).Length == 0)
        {
            return offsetPlRightPos;
        }
        else
        {
            return originalPosition;
        }            
    }

    /// <summary>
    /// Sends this NPC, the cop, toward the arrest target: straight to a static target, beside a
    /// moving one. It then freezes the target, turning the whole crowd toward a player target, or
    /// stopping an NPC target's AI.
    /// </summary>
    public void PrepareForArrestNpcAct()
    {
        if (GameController.Instance.PoliceArrestNpc == null) return;
        if (GameController.Instance.PoliceArrestNpc.StatusData.IsStatic)
        {
            NpcController.SetNpcTarget(this.Npc, (Vector2)GameController.Instance.PoliceArrestNpc.GetNpcCompsData().Clip.transform.position);
        }            
        else
        {
            NpcController.SetNpcTarget(this.Npc, (Vector2)TargetOffsetPlacement(GameController.Instance.PoliceArrestNpc.GetReyCastPosition()));            
        }

        if (GameController.Instance.PoliceArrestNpc.StatusData.IsPlayer)
        {
            /*Завернуть всех урабоциев в сторону игрока за исключением занимающихся задачей трупов*/
            GameController.Instance.PointEveryoneToKiller();
            NpcController.SpotAllNpc();
            GameController.Instance.PoliceArrestNpc.SetHighLight(false);
            // A stunned player keeps the stun animation instead of being forced to Stand.
            if (!GameController.Instance.PoliceArrestNpc.StatusData.IsStuned)
            {
                GameController.Instance.PoliceArrestNpc.LaunchAnimation(Assets.Scripts.Npc.NpcBase.AnimationTypeE.Stand);
            }

            if (GameController.Instance.PoliceArrestNpc.BaseAiComp != null) GameController.Instance.PoliceArrestNpc.BaseAiComp.DropCarriedBody(); // Положить тело, если оно было у косящего
        }
        else
        {
            // An NPC target has its tree stopped and its animator callbacks cleared, so its chains
            // cannot move it during the arrest.
            if (GameController.Instance.PoliceArrestNpc.BaseAiComp.BehaviourTree != null) BehaviourController.StopBehavior(GameController.Instance.PoliceArrestNpc.BaseAiComp.BehaviourTree);
            GameController.Instance.PoliceArrestNpc.BaseAiComp.StopAllChains();
            GameController.Instance.PoliceArrestNpc.BaseAiComp.LaunchDefaultAnimation();
        }

    }


    /// <summary>
    /// Cop-side pickup: attaches the body under this NPC's Face, marks it arrested and carried, and
    /// stops its z updates so it keeps its place in the carrier's draw order.
    /// </summary>
    public void PickBodyAct(System.Action action, Assets.Scripts.Npc.NpcBase body)
    {
        if (body == null)
        {
            if (action != null) action();
            return;
        }

        // The body first releases whatever it was targeting, so no other target stays held by it.
        TargetController.ReleaseTarget(body, body.GetCurrentTarget());

        body.LaunchAnimation(Assets.Scripts.Npc.NpcBase.AnimationTypeE.PickingBody);
        NpcController.SetCollidersActive(body, false);
        
        GOManager.SetParent(this.Npc.Face.gameObject, body.GetNpcCompsData().Clip.gameObject, true);
        this.Npc.StatusData.CarriedBody = body;
        body.StatusData.IsArrested = true;
        body.StatusData.CarryingNpc = this.Npc;
        
        body.UpdateZcoords = false;
        // Once the body's picking animation ends, it is lifted to a local offset of (0, 10) above
        // the carrier.
        body.GetNpcCompsData().AnimatorComp.AnimationCompleted = (animator, clip) =>
        {
            body.GetNpcCompsData().Clip.transform.localPosition = new Vector3(0, 10, 0.001f);                      
        };

        if (action != null) action();
        // Cleared after action has run, so this NPC's animator has no completion handler left when
        // the method returns.
        this.Npc.GetNpcCompsData().AnimatorComp.AnimationCompleted = null;
    }

    /// <summary>
    /// Player-side pickup in two stages: the animation event of the player's PickSomebody clip
    /// starts the body's PickingBody animation, and the attach happens when the player's clip
    /// completes.
    /// </summary>
    public void PickBodyActByPlayer(Assets.Scripts.Npc.NpcBase bodyNpc)
    {
        if (bodyNpc == null) return;

        this.Npc.LaunchAnimation(Assets.Scripts.Npc.NpcBase.AnimationTypeE.PickSomebody);
        // An alternative animation set on the body is switched back to Default before pickup, so
        // the pickup clips can play on it.
        if (bodyNpc.GetNpcBaseAlternativeAnimation() != null && bodyNpc.GetNpcBaseAlternativeAnimation().ActiveAlternativeAnimation) bodyNpc.GetNpcBaseAlternativeAnimation().SwitchAnimationToType(Assets.Scripts.Npc.AlternativeAnimation.AnimationTypeE.Default);


        this.Npc.GetNpcCompsData().AnimatorComp.AnimationEventTriggered = (animator, clip, delta) => {
            bodyNpc.LaunchAnimation(Assets.Scripts.Npc.NpcBase.AnimationTypeE.PickingBody);
        };
        this.Npc.GetNpcCompsData().AnimatorComp.AnimationCompleted = (a, b) => {
            // Rechecked at completion, because the body may have stopped being pickable while the
            // animation played; in that case nothing is attached.
            if (Assets.Scripts.Npc.NpcStatusDataController.CompareToStatus(bodyNpc, Assets.Scripts.Npc.NpcStatusDataController.StatusE.CanBePickedByPlayer))
            {
                bodyNpc.ResetSignPosition();
                bodyNpc.ShiftRayCastCenter(Vector3.zero);
                TargetController.ReleaseTarget(bodyNpc, bodyNpc.GetCurrentTarget());


                // Overweighten is added once per pickup; each put-down path removes it with
                // RemoveInTurn.
                StatusEffectController.AddUnique(this.Npc, StatusEffectData.EffectTidE.Overweighten);

                this.Npc.StatusData.CarriedBody = bodyNpc;
                bodyNpc.StatusData.CarryingNpc = this.Npc;

                bodyNpc.UpdateZcoords = false;

                GOManager.SetParent(this.Npc.Face.gameObject, bodyNpc.GetNpcCompsData().Clip.gameObject, true);
                bodyNpc.GetNpcCompsData().Clip.transform.localPosition = new Vector3(0, 10, 0.001f);

                this.Npc.GetNpcCompsData().AnimatorComp.AnimationCompleted = null;

                // Blood spilling starts only for dead bodies; DropCarriedBody stops the counter
                // again.
                if (bodyNpc.StatusData.IsDead) bodyNpc.StartBloodSpillCounter();
                // Body traps are shown while the player carries a body and hidden again in
                // LieDownBodyAndHide and StoonNpc.
                UObjectsController.ShowHideBodyTraps(true);
            }
        };
    }


    /// <summary>
    /// Plays the put-down animation; at its event the body is set down, switched off and its clip
    /// deactivated through HideCarriedBody, and then act runs. Nothing happens when nothing is
    /// carried.
    /// </summary>
    public void LieDownBodyAndHide(System.Action act)
    {
        if (this.Npc.StatusData.CarriedBody != null)
        {
            this.Npc.LaunchAnimation(Assets.Scripts.Npc.NpcBase.AnimationTypeE.PickSomebody);            
            StatusEffectController.RemoveInTurn(this.Npc, StatusEffectData.EffectTidE.Overweighten);

            UObjectsController.ShowHideBodyTraps(false);
            this.Npc.StatusData.CarriedBody.UpdateZcoords = true;
            this.Npc.StatusData.CarriedBody.StatusData.IsCovered = true;
            this.DescendCarriedBodyAnimation();

            this.Npc.GetNpcCompsData().AnimatorComp.AnimationEventTriggered = (animator, clip,delta) => {                
                
                    this.Npc.BaseAiComp.HideCarriedBody();
                    if (act != null) act();                
            };
        }
    }

    /// <summary>
    /// Like LieDownBodyAndHide but the body stays visible: at the animation event it is dropped
    /// through DropCarriedBody.
    /// </summary>
    public void LieDownBodyAndRestoreSpeed(System.Action act = null) //Не cкрывать
    {
        if (this.Npc.StatusData.CarriedBody != null)
        {
            StatusEffectController.RemoveInTurn(this.Npc, StatusEffectData.EffectTidE.Overweighten);
            this.Npc.LaunchAnimation(Assets.Scripts.Npc.NpcBase.AnimationTypeE.PickSomebody);
            this.DescendCarriedBodyAnimation();
            this.Npc.GetNpcCompsData().AnimatorComp.AnimationEventTriggered = (animator, clip, delta) =>
            {
                this.Npc.BaseAiComp.DropCarriedBody();
                if (act != null) act();
            };
        }                
    }

    /// <summary>
    /// Puts the carried NPC back on its feet. CarriedBody is cleared at once rather than at the
    /// animation event, and act runs at the event.
    /// </summary>
    public void StandDownBodyAndRestoreSpeed(System.Action act = null)
    {
        var bodyNpc = this.Npc.StatusData.CarriedBody;
        if (bodyNpc == null) return;

        StatusEffectController.RemoveInTurn(this.Npc, StatusEffectData.EffectTidE.Overweighten);
        this.Npc.LaunchAnimation(Assets.Scripts.Npc.NpcBase.AnimationTypeE.PickSomebody);
        bodyNpc.LaunchAnimation(Assets.Scripts.Npc.NpcBase.AnimationTypeE.Stand);
        this.Npc.BaseAiComp.StandBodyOnGround();

        this.Npc.GetNpcCompsData().AnimatorComp.AnimationEventTriggered = (animator, clip, delta) => {
            if (act != null) act();
        };
        this.Npc.StatusData.CarriedBody = null;
    }



    /// <summary>
    /// Ends carrying while keeping the body in the scene: it stops the blood counter, sets the body
    /// on the ground and turns its z updates back on.
    /// </summary>
    public void DropCarriedBody()
    {

        if (this.Npc.StatusData.CarriedBody == null) return;

        this.Npc.StatusData.CarriedBody.StopBloodSpillCounter();

        this.PutBodyOnGround();
        this.Npc.StatusData.CarriedBody.UpdateZcoords = true;
        this.Npc.StatusData.CarriedBody = null;
    }

    /// <summary>
    /// Ends carrying and removes the body from sight and physics; CarriedBody is cleared last
    /// because PutBodyOnGround still needs it.
    /// </summary>
    public void HideCarriedBody()
    {
        if (this.Npc.StatusData.CarriedBody == null) return;
        this.PutBodyOnGround();
        NpcController.SetCollidersActive(this.Npc.StatusData.CarriedBody, false);
        this.Npc.StatusData.CarriedBody.GetNpcCompsData().Clip.SetActive(false);
        this.Npc.StatusData.CarriedBody = null;
    }

    /// <summary>
    /// Shared put-down step: unlinks the carrier, drops the body to local y = 2 while keeping its
    /// z, plays LowerBody and reparents it from the carrier to the NPC container.
    /// </summary>
    private void PutBodyOnGround()
    {
        if (this.Npc.StatusData.CarriedBody == null) return;
        this.Npc.StatusData.CarriedBody.StatusData.CarryingNpc = null;
        // The local position is set while the body is still parented to the carrier, before the
        // reparent below.
        this.Npc.StatusData.CarriedBody.GetNpcCompsData().Clip.transform.localPosition = new Vector3(0, 2, this.Npc.StatusData.CarriedBody.GetNpcCompsData().Clip.transform.localPosition.z);
        this.Npc.StatusData.CarriedBody.LaunchAnimation(Assets.Scripts.Npc.NpcBase.AnimationTypeE.LowerBody);
        this.Npc.UpdateSpecEffect();
        GOManager.SetParent(GameController.Instance.NpcContainer, this.Npc.StatusData.CarriedBody.GetNpcCompsData().Clip, false);

    }

    /// <summary>
    /// Same as PutBodyOnGround except that the body stands and the carrier's special effect is not
    /// updated.
    /// </summary>
    private void StandBodyOnGround()
    {
        if (this.Npc.StatusData.CarriedBody == null) return;
        this.Npc.StatusData.CarriedBody.StatusData.CarryingNpc = null;
        this.Npc.StatusData.CarriedBody.GetNpcCompsData().Clip.transform.localPosition = new Vector3(0, 2, this.Npc.StatusData.CarriedBody.GetNpcCompsData().Clip.transform.localPosition.z);
        this.Npc.StatusData.CarriedBody.LaunchAnimation(Assets.Scripts.Npc.NpcBase.AnimationTypeE.Stand);
        GOManager.SetParent(GameController.Instance.NpcContainer, this.Npc.StatusData.CarriedBody.GetNpcCompsData().Clip, false);
    }

    public void PlayArrestTargetAnimationAct()
    {
        if (GameController.Instance.PoliceArrestNpc != null)
        {
            GameController.Instance.PoliceArrestNpc.LaunchAnimation(Assets.Scripts.Npc.NpcBase.AnimationTypeE.PickedLoop);
        }
    }

    /// <summary>
    /// Removes the NPC from the game through NpcController.DestructNpc.
    /// </summary>
    public void DriveAwayInCarAct()
    {
        Assets.Scripts.Controllers.Npc.NpcController.DestructNpc(this.Npc);
    }

    /// <summary>
    /// The cop faces the arrest target first; PointToTarget checks for null itself, so this works
    /// even when there is no target. A stunned target is processed at once without the arrest
    /// animation.
    /// </summary>
    public void ArrestAttack(System.Action action)
    {
        this.PointToTarget(GameController.Instance.PoliceArrestNpc);

        if (GameController.Instance.PoliceArrestNpc == null)
        {
            action();
            return;
        }

        if (GameController.Instance.PoliceArrestNpc.StatusData.IsStuned == true)
        {
            this.ArrestNpcProcess(GameController.Instance.PoliceArrestNpc);
            action();
            return;
        }

        // Otherwise the arrest happens at the animation event: the target falls, using Dying if it
        // has that clip or Dead if not, and is processed, while the caller's action runs when the
        // cop's clip completes.
        this.Npc.LaunchAnimation(Assets.Scripts.Npc.NpcBase.AnimationTypeE.Arrest);

        this.Npc.GetNpcCompsData().AnimatorComp.AnimationEventTriggered = (animator, clip, delta) =>
        {
            if (GameController.Instance.PoliceArrestNpc.GetNpcCompsData().AnimatorComp.GetClipByName(Assets.Scripts.Npc.NpcBase.AnimationTypeE.Dying.ToString()) != null)
            {
                GameController.Instance.PoliceArrestNpc.LaunchAnimation(Assets.Scripts.Npc.NpcBase.AnimationTypeE.Dying);
            }
            else
            {
                GameController.Instance.PoliceArrestNpc.LaunchAnimation(Assets.Scripts.Npc.NpcBase.AnimationTypeE.Dead);
            }

            if (GameController.Instance.PoliceArrestNpc.StatusData.IsPlayer) GameController.Instance.PoliceArrestNpc.HideNpcSpot();
            this.ArrestNpcProcess(GameController.Instance.PoliceArrestNpc);
        };
        this.Npc.GetNpcCompsData().AnimatorComp.AnimationCompleted = (animator, clip) => { action(); };
    }

    /// <summary>
    /// Marks the NPC arrested and stops any alert or police call. It clears the NPC's own animator
    /// callbacks so chains it had pending cannot act after the arrest.
    /// </summary>
    private void ArrestNpcProcess(Assets.Scripts.Npc.NpcBase npc)
    {
        if (npc == null) return;

        npc.StatusData.IsHandcuffs = false;
        npc.StatusData.IsAlerted = false;
        npc.StatusData.IsArrested = true;
        npc.StatusData.IsCallingCops = false;

        npc.GetNpcCompsData().AnimatorComp.AnimationEventTriggered = null;
        npc.GetNpcCompsData().AnimatorComp.AnimationCompleted = null;

        if (npc.ParamsData.GetAffectedOnCounter())
        {
            npc.ParamsData.SetAffectedOnCounter(false);
        }
    }


    public void PlayWinGameBeh()
    {
        BehaviourController.LoadAndRunTree(this, BehaviourController.TreeBehE.PlayerWinDanceBeh);
    }

    #endregion ARREST

    /// <summary>
    /// Freezes the NPC pointing at npc, then checks after 5 to 9 ticks whether to stop;
    /// CheckIfStopPointing keeps the pointing until the arrest is resolved.
    /// </summary>
    public void StartPointingTask(Assets.Scripts.Npc.NpcBase npc)
    {
        StopAllChains();
        PointToTarget(npc);
        BehaviourController.StopBehavior(this.Npc.BaseAiComp.BehaviourTree);
        this.Npc.LaunchAnimation(Assets.Scripts.Npc.NpcBase.AnimationTypeE.PointFinger);
        FrameCreator.AddDelayedTask(CheckIfStopPointing, UnityEngine.Random.Range(5, 10), "StartPointingTask");
    }

    /// <summary>
    /// Does nothing for NPCs that cannot be stunned or are already stunned, so a second stun does
    /// not reset the timer. Otherwise it lowers suspicion by 10, drops any carried body, stops the
    /// tree and starts the stun timer.
    /// </summary>
    public void StoonNpc(int time)
    {
        if (this.Npc.StatusData.IsStunable == false || this.Npc.StatusData.IsStuned) return;
        NpcController.ChangeSuspicionVal(this.Npc, -10);
        StopAllChains();
        this.Npc.StunNpc();
        this.DropCarriedBody();
        this.Npc.LaunchAnimation(Assets.Scripts.Npc.NpcBase.AnimationTypeE.Dying);
        if (this.Npc.StatusData.IsPlayer) UObjectsController.ShowHideBodyTraps(false);
        BehaviourController.StopBehavior(this.Npc.BaseAiComp.BehaviourTree);
        this.Npc.StatusData.StunTimer = time;

        StatusEffectController.AddUnique(Npc, StatusEffectData.EffectTidE.Stun);
    }

    /// <summary>
    /// Only mobile non-player NPCs get an idle animation here, and that animation is Dance; static
    /// NPCs and the player keep their current one.
    /// </summary>
    public void LaunchDefaultAnimation()
    {
        if (this.Npc.StatusData.IsStatic == false && !this.Npc.StatusData.IsPlayer)
        {
            this.Npc.LaunchAnimation(Assets.Scripts.Npc.NpcBase.AnimationTypeE.Dance);
        }


    }

    /// <summary>
    /// Stops chained actions: it clears both animator callbacks, optionally releases the current
    /// target and sets path speed to 0. Pass false when the target must be kept.
    /// </summary>
    public void StopAllChains(bool releaseTarget = true)
    {
        if (this.Npc == null)
        {
            Debug.Log("______NpcBaseAI ");
            Debug.Log("______default " + _defaultBehavior.name);
            Debug.Log("______start " + _startBehavior.name);
            return;
        }
        this.Npc.GetNpcCompsData().AnimatorComp.AnimationEventTriggered = null;
        this.Npc.GetNpcCompsData().AnimatorComp.AnimationCompleted = null;
        if (releaseTarget) TargetController.ReleaseTarget(this.Npc, this.Npc.GetCurrentTarget());
        this.Npc.GetNpcCompsData().AiPathScript.Speed = 0;
    }

    /// <summary>
    /// Like StopAllChains but it always releases the target and then sets a random new one; path
    /// speed is left unchanged.
    /// </summary>
    public void ComeOut()
    {
        this.Npc.GetNpcCompsData().AnimatorComp.AnimationEventTriggered = null;
        this.Npc.GetNpcCompsData().AnimatorComp.AnimationCompleted = null;
        TargetController.ReleaseTarget(this.Npc, this.Npc.GetCurrentTarget());
        NpcController.SetNpcRandomTarget(this.Npc);
    }


    /// <summary>
    /// Stops the tree and returns its external behavior to the pool, then drops references. After
    /// this Npc is null, which the delayed tasks of this class check before acting.
    /// </summary>
    public virtual void Destruct()
    {
        if (this.BehaviourTree != null)
        {
            BehaviourController.StopBehavior(this.BehaviourTree);
            BehaviourPool.Add(this.BehaviourTree.ExternalBehavior);
        }

        if (this.Npc != null && this.Npc.StatusData != null && this.Npc.StatusData.SpotedBodyList != null)
        {
            this.Npc.StatusData.SpotedBodyList = null;
        }

        this.MessageAnim = null;
        this.Npc = null;
    }

    /// <summary>
    /// SpotedBodyList must exist; Destruct sets it to null, so this must not be called after
    /// Destruct.
    /// </summary>
    public void AddSpotedBody(Assets.Scripts.Npc.NpcBase body)
    {
        this.Npc.StatusData.SpotedBodyList.Add(body);
    }

    /// <summary>
    /// Nudges a non-static body that was not killed by accident by a random offset over 0.5 s.
    /// Random.Range(-5, 5) with ints gives -5 to 4 on each axis, for example (+3, -2, 0).
    /// </summary>
    public void MoveBody()
    {
        if (this.Npc.StatusData.IsStatic || this.Npc.StatusData.KilledWithAccident) return;
        int shiftDistance = 5;
        var randomVect = new Vector3(UnityEngine.Random.Range(-shiftDistance, shiftDistance), UnityEngine.Random.Range(-shiftDistance, shiftDistance), 0);
        var finalBodyPos = this.Npc.GetNpcCompsData().Clip.transform.position + randomVect;

        HOTween.To(this.Npc.GetNpcCompsData().Clip.transform, 0.5f, new TweenParms().Prop("position", finalBodyPos).Ease(EaseType.EaseInExpo));
    }

    public void DescendCarriedBodyAnimation()
    {
        if (this.Npc.StatusData.CarriedBody != null)
        {
            this.Npc.StatusData.CarriedBody.LaunchAnimation(Assets.Scripts.Npc.NpcBase.AnimationTypeE.LowerBody); // смена спрайта. Тело как бы не меняет уровень.
        }
    }

    /// <summary>
    /// Walks the NPC 10 units along x over 0.6 s, leftward (-10) when flipped, and passes this
    /// component to act when the tween completes; static NPCs and accident victims are skipped.
    /// </summary>
    public void ShiftFinalPosition(System.Action<NpcBaseAi> act)
    {
        if (this.Npc.StatusData.IsStatic || this.Npc.StatusData.KilledWithAccident) return;
        this.Npc.LaunchAnimation(Assets.Scripts.Npc.NpcBase.AnimationTypeE.Walk);
        float shiftDistanceX = 10;


        if (this.Npc.StatusData.IsFlipped) shiftDistanceX = -10;
        
       

        var randomVect = new Vector3(shiftDistanceX, 0 , 0);
        var finalBodyPos = this.Npc.GetNpcCompsData().Clip.transform.position + randomVect;

        HOTween.To(this.Npc.GetNpcCompsData().Clip.transform, 0.6f, new TweenParms().Prop("position", finalBodyPos).Ease(EaseType.Linear).OnComplete(() => { if (act != null) act(this); }));
    }


    public void ChangeCopCurrTargetToSelf()
    {
        NpcController.Instance.ChangeCopCurrTarget(this.Npc);
    }

    /// <summary>
    /// The teleport to position and triggerAction happen at the Squeeze clip's animation event, and
    /// act runs when the clip completes.
    /// </summary>
    public void SqueezeToPoint(Vector2 position, System.Action act, System.Action triggerAction = null)
    {
        this.Npc.LaunchAnimation(Assets.Scripts.Npc.NpcBase.AnimationTypeE.Squeeze);

        this.Npc.GetNpcCompsData().AnimatorComp.AnimationEventTriggered = (animator, clip, delta) =>
        {
            this.Npc.GetNpcCompsData().Clip.transform.position = position;
            if(triggerAction != null)triggerAction();
        };
        this.Npc.GetNpcCompsData().AnimatorComp.AnimationCompleted = (animator, clip) => { if (act != null) act(); };
    }

    /// <summary>
    /// Static NPCs vanish at once; others first play Dying and vanish when it completes.
    /// </summary>
    public void FallAndHideBody()
    {
        if (this.Npc.StatusData.IsStatic)
        {
            this.HideBody();
        }
        else
        {
            this.Npc.LaunchAnimation(Assets.Scripts.Npc.NpcBase.AnimationTypeE.Dying);            
            this.Npc.GetNpcCompsData().AnimatorComp.AnimationCompleted = (animator, clip) => {
                this.HideBody();
            };
        }            
    }


    /// <summary>
    /// Hides this NPC by deactivating its Face object after turning off its colliders, and marks
    /// any body it carries as covered.
    /// </summary>
    public void HideBody()
    {
        NpcController.SetCollidersActive(this.Npc, false);
        if (this.Npc.StatusData.CarriedBody != null) this.Npc.StatusData.CarriedBody.StatusData.IsCovered = true;
        this.Npc.Face.gameObject.SetActive(false);
    }

    /// <summary>
    /// Stores the spawner in the single invisibleItemSpawner slot on GameController, so a later
    /// call to this or to GenerateInvisibleItemSpawner replaces the stored reference.
    /// </summary>
    public void GenerateTrap()
    {
        Assets.Scripts.Controllers.Game.GameController.Instance.invisibleItemSpawner = Assets.Scripts.Controllers.UObjects.UObjectsController.CreateUObj(this.Npc.GetNpcCompsData().Clip.transform.position, "ItemSpawner", UObjectBase.ObjectAiTypeE.ItemSpawner, ItemTemplate.ItemTidE.no, ItemTemplate.ItemTidE.Baton, false, 0f, null, "InvisibleItemSpawner");
    }

    public void GenerateInvisibleItemSpawner(ItemTemplate.ItemTidE tid)
    {
        Assets.Scripts.Controllers.Game.GameController.Instance.invisibleItemSpawner = Assets.Scripts.Controllers.UObjects.UObjectsController.CreateUObj(this.Npc.GetNpcCompsData().Clip.transform.position, "InvisibleItemSpawner", UObjectBase.ObjectAiTypeE.ItemSpawner, ItemTemplate.ItemTidE.no, tid, false, 0f, null, "InvisibleItemSpawner");
    }

    /// <summary>
    /// Destroys whatever spawner the shared slot points to, whichever NPC created it.
    /// </summary>
    public void RemoveInvisibleItemSpawner()
    {
        if(Assets.Scripts.Controllers.Game.GameController.Instance.invisibleItemSpawner != null) Assets.Scripts.Controllers.UObjects.UObjectsController.DestructUObject(Assets.Scripts.Controllers.Game.GameController.Instance.invisibleItemSpawner);
    }

    public void DropGarbage()
    {
        var UObj = Assets.Scripts.Controllers.UObjects.UObjectsController.CreateUObj(this.Npc.GetNpcCompsData().Clip.transform.position, "NpcGarbage", UObjectBase.ObjectAiTypeE.Garbage, ItemTemplate.ItemTidE.no, ItemTemplate.ItemTidE.no, false, 0f, null, "NpcGarbage");
        // Placed 0.002 from the Face's z so it draws next to the NPC; pee in DropPee uses 0.2.
        Assets.Scripts.Core.GameObjectManager.GOManager.SetZ(UObj.Clip, this.Npc.Face.transform.position.z + 0.002f, false);
        UObj.IsEquipment = true;
        UObj.UpdatePlayerItemData();
    }

    public void DropPee()
    {
        var UObj = Assets.Scripts.Controllers.UObjects.UObjectsController.CreateUObj(this.Npc.GetNpcCompsData().Clip.transform.position, "NpcPee", UObjectBase.ObjectAiTypeE.Pee, ItemTemplate.ItemTidE.no, ItemTemplate.ItemTidE.no, false, 0f, null, "NpcPee");
        Assets.Scripts.Core.GameObjectManager.GOManager.SetZ(UObj.Clip, this.Npc.Face.transform.position.z + 0.2f, false);
        UObj.IsEquipment = true;
        UObj.UpdatePlayerItemData();
    }

    public void DropItemSpawner(ItemTemplate.ItemTidE tid)
    {
        // The object name includes the item tid, for example "ItemSpawnerBaton"; the spawner is
        // not stored anywhere.
        var UObj = Assets.Scripts.Controllers.UObjects.UObjectsController.CreateUObj(this.Npc.GetNpcCompsData().Clip.transform.position, "ItemSpawner"+tid, UObjectBase.ObjectAiTypeE.ItemSpawner, ItemTemplate.ItemTidE.no, tid, false, 0f, null, "DropItemSpawner");        
    }

    /// <summary>
    /// An NPC counts as a merchant only when its tree currently runs the external behavior named
    /// "ItemMerchantStart"; switching to another tree ends that status.
    /// </summary>
    public bool IsMerchant()
    {
        if (this.BehaviourTree != null && this.BehaviourTree.ExternalBehavior != null && this.BehaviourTree.ExternalBehavior.name == "ItemMerchantStart")
        {
            return true;
        }
        return false;
    }

}
