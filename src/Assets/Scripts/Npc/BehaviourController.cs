/*
 * Starts, swaps, pauses and stops Behavior Designer trees on NPC AI components. LoadTree takes a
 * behaviour from BehaviourPool by its enum name or clones a new one from BehaviourFarm, and
 * LoadAndRunTree passes it to RunNewBehTree. RunNewBehTree first lets a player-carried NPC wake
 * into WakeWhileCarriedBeh instead, and it refuses NPCs that are dead, arrested or carrying
 * someone. Otherwise it resets the NPC's status, returns the tree's previous external behaviour to
 * the pool and starts the new one from a delayed task.
 */
using System.Collections.Generic;
using System;

using UnityEngine;
using Assets.Scripts.Npc;
using Assets.Scripts.Core.FrameManager;
using BehaviorDesigner.Runtime;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.GameObjectManager;

namespace Assets.Scripts.Npc
{
    public static class BehaviourController
    {
        /// <summary>
        /// Each member's name is the resource BehaviourFarm loads from "BehaviorScripts/", the key
        /// LoadTree asks the pool for, and the behaviour name RunNewBehTree parses back, so
        /// renaming a member needs a matching asset rename.
        /// </summary>
        public enum TreeBehE
        {
            None,
            DefaultForAllBeh,
            StartBeh,
            DanceBeh,
            CallCopsBeh,
            RunAwayFromCrimeBeh,
            CopInvestigateBeh,
            ArrestTargetBeh,
            DriveAwayBeh,
            PlayerWinDanceBeh,
            AnonimousAlcoholicMeeting,
            GoToPointAndStand,
            GoToPoint2AndWaitPoint1,
            GoOutRoomBeh,
            GoInRoomBeh,
            ItemMerchantStart,
            ItemMerchantFinish,
            PizzamanStart,
            PizzamanFinish,
            ChaseTestBeh,
            RunAwayFromPleopleHen,
            RunAwayFromBBQ,
            AdmirerBeh,
            Admirer2Beh,
            SecurityGuardBeh,
            DanceLineBeh,
            DoctorInvestigate,
            DoctorLeave,
            BikersRunToBikeRanch,
            PoisonDemag,
            AggressiveWitness,
            RuntoReportForCop,
            WakeWhileCarriedBeh,
            DanceWatcherBeh,
            SuspiciousPanicBeh,
            ZombieLive,
            UndeadBeh,
            VomitBeh,
            KillerTargetMoveBeh,
            FoodNodeBeh,
            WaiterBeh,
            WaiterSupplyBeh,
            TestPersonBeh,
            LeavePartyBeh,
            MakeShow,
            TakeAway,
            WaitTen,
            Fighter,
            MakeMoney,            
            LightingActivateBeh,
            LightingBeh,
            Photographer_event,
            PhotographerBad_event,
            Thief_event,
            CelebrityChar,
            FindDanceNodeBeh,
            BikerFight_event,
            JohnnyDepp_event,
            TaxiDriver,
            Joker,
            JokerEventCops,
            MakeShowUniversal,
            McStartShow,
            Photographer,
            CallWaiterBeh,
            DrunkRichy_event,
            StinkGuy_event,
            NudeFun_event,
            StayAloneRich_event,
            TakeAwayCrowd_event,
            TakeAwayPerson_event,
            ThiefItem_event,
            FireEmergency_event,
            DefaultForPersonBeh,
            RichGuy_event,
            FireEmergencyHelp_event,
            CelebrityChar_event,
            PhotographerCelebrity_event,
            Merchant_event,
            SwatMerchant_event,
            CelebrityCharUniversal,
            LightShow,
            DesignerShow,
            CopSuspect_event,
            LoverChar_event,
            CopTakeAway,
            TakeAwayUniversal,
            SharperTakeAway,
            ShowManStartShow,
            DjShow,
            LightingPerformance,
            TheatricalEvening,
            SleightOfHand,
            WildWildWest,
            PlayGameNodeBeh,
            WrestlingEvent,
            LittleTheatre,
            TopCheerleaders,
            KungFu,
            CircusCity,
            Music4Light,
            BoxingWithStars,
            CoctailShow,
            DiscoLegends,
            HollywoodIdol,
            BackInBlack,
            RapBattle,
            FootballCelebrity,
            PersonWaiterSupplyBeh,
            FoodShow,
            FoodNodeAltBeh,
            SumoShow,
            LoverClasic,
            FollowLove,
            FollowLoveFood,
            MakeShowForCommon,
            BeatEmAll,
            PartyGuard_event,
            LoveActorUniversal,
            MerchantEventCops,
            LeavePartyBehFast,
            ArcusFriendBeh,
            RundomVisitor,
            MerchantKeyf_event,
            ChaseEnterBeh,
            RundomRoadVisitor,
            ForeverAloneRich_event,
            BikerFight_visitor,
            DrunkRichy_vitor,
            LeavePartyBehHype,
            LeavePartyBehMusic,
            KillSomeone,
            DariusEventCops,
            FollowCelebrity,
            MoodFoodNodeBeh,
            ChooseFoodNode,
            StartDanceSpeaker,
            Hen_event,
            MedicBeh,
            Bear_event,
            BearMain_event,
            Ninja_event,
            RunInFearFast,
            StartDJSpeaker,
            StartPianoSpeaker,
            GeekRundomVisitor,
            MaleRundomVisitor,
            FemaleRundomVisitor,
            CelebrityCharFemale_event,
            CelebrityCharMale_event,
            RundomRoadAlienVisitor,
            FBIBribe_event,
            DrunkGirl_event,
            CrazyGuy_event,
            ImigrationBribe_event,
            ComeInFemale_event,
            ComeInMale_event,
            ComeInGeek_event,
            ComeInFighter_event,
            CallPolice_event,
            ComeInNeighbour_event,
            CleanerBeh,
            GoodCoctails_event,
            BadCoctails_event

        }

        /// <summary>
        /// A null tree or null AI does nothing. RunNewBehTree can still refuse the behaviour, in
        /// which case it is loaded but never started.
        /// </summary>
        public static void LoadAndRunTree(NpcBaseAi npcAi, TreeBehE tree)
        {
            ExternalBehavior beh = LoadTree(tree);
            if (beh != null && npcAi != null)
            {
                npcAi.Npc.AddLog("LaunchBeh", beh.name, true);
                RunNewBehTree(npcAi, beh);
            }
        }

        /// <summary>
        /// Pooled instances are reused first; usePool false forces a fresh clone. The result is
        /// null when neither the pool nor the farm has the tree.
        /// </summary>
        public static ExternalBehavior LoadTree(TreeBehE tree, bool usePool = true)
        {
            ExternalBehavior beh = usePool ? BehaviourPool.Get(tree.ToString()) : null;
            if (beh == null)
            {
                beh = BehaviourFarm.GetNew(tree);
            }
            return beh;
        }

        public static void StopBehavior(BehaviorTree tree)
        {
            if (tree != null)
            {
                tree.DisableBehavior();
            }
        }
        /// <summary>
        /// Passing true asks Behavior Designer to pause the tree rather than stop it, so
        /// ResumeBehavior can continue it with Start.
        /// </summary>
        public static void PauseBehavior(BehaviorTree tree)
        {
            if (tree != null)
            {
                tree.DisableBehavior(true);
            }
        }
        public static void ResumeBehavior(BehaviorTree tree)
        {
            if (tree != null)
            {
                tree.Start();
            }
        }

        /// <summary>
        /// For an NPC the player is carrying, it unlinks this NPC from the NPC held in its
        /// CarryingNpc slot and puts it back under the NPC container. It drops the Overweighten
        /// effect from that other NPC, raises suspicion by 15 and starts WakeWhileCarriedBeh with
        /// that NPC as the "Carrier" variable. Returning true makes RunNewBehTree abandon the tree
        /// it was asked to run.
        /// </summary>
        private static bool ProcessCarriedWake(NpcBaseAi npcAi)
        {
            if (NpcStatusDataController.CompareToStatus(npcAi.Npc, NpcStatusDataController.StatusE.IsCarriedByPlayer))
            {
                NpcBase carriedBody = npcAi.Npc.StatusData.CarryingNpc;
                List<NpcBaseAi> carriers = new List<NpcBaseAi>();
                // The list is built before the links are cleared below, since afterwards
                // CarryingNpc is null.
                carriers.Add(((NpcBase)npcAi.Npc.StatusData.CarryingNpc).BaseAiComp);
                carriedBody.StatusData.CarriedBody = null;
                // Must be cleared before LoadAndRunTree, because RunNewBehTree returns without
                // running anything while CarryingNpc is set.
                npcAi.Npc.StatusData.CarryingNpc = null;
                npcAi.Npc.UpdateZcoords = true;
                GOManager.SetParent(GameController.Instance.NpcContainer, npcAi.Npc.GetNpcCompsData().Clip, false);
                StatusEffectController.RemoveInTurn(carriedBody, StatusEffectData.EffectTidE.Overweighten);
                LoadAndRunTree(npcAi, TreeBehE.WakeWhileCarriedBeh);
                NpcController.ChangeSuspicionVal(npcAi.Npc, 15);
                // Set after LoadAndRunTree, so the variable is written to the tree that now holds
                // the wake behaviour.
                npcAi.BehaviourTree.SetVariableValue("Carrier", carriers);
                return true;
            }
            return false;
        }

        public static void RunNewBehTree(NpcBaseAi npcAi, ExternalBehavior beh)
        {
            // The carried-wake check comes first, so a carried NPC gets WakeWhileCarriedBeh in
            // place of beh.
            if (ProcessCarriedWake(npcAi) || beh == null || npcAi == null || npcAi.Npc == null)
                return;
            if (npcAi.Npc.StatusData.IsDead || npcAi.Npc.StatusData.IsArrested || npcAi.Npc.StatusData.CarryingNpc != null)
            {
                return;
            }

            // These resets run before the behaviour-specific status update below, so they cannot
            // overwrite it.
            npcAi.Npc.ResetToDefaultStatusParams();
            npcAi.Npc.ResetSignPosition();

            TreeBehE tr;
            // IsDefined is case-sensitive while Parse ignores case, so only exact enum names, like
            // those BehaviourFarm.GetNew assigns, update the status. Other names skip the update,
            // but the behaviour still runs.
            if (Enum.IsDefined(typeof(TreeBehE), (String)beh.name))
            {
                tr = (TreeBehE)Enum.Parse(typeof(TreeBehE), (String)beh.name, true);
                NpcStatusDataController.UpdateStatusToBehaviour(npcAi.Npc.StatusData, tr);
            }
            npcAi.Npc.AddLog("LaunchBeh", beh.name, true);
            // First tree for this AI: the BehaviorTree component is fetched and given the
            // behaviour with automatic start off, then started from a delayed task.
            if (npcAi.BehaviourTree == null)
            {
                if(beh == null) 
                    return;
                npcAi.BehaviourTree = npcAi.gameObject.GetComponent<BehaviorTree>();
                // Automatic start stays off until the delayed task turns it back on and calls
                // Start itself.
                npcAi.BehaviourTree.StartWhenEnabled = false;
                npcAi.BehaviourTree.ExternalBehavior = beh;

                FrameCreator.AddDelayedTask(() =>
                {
                    npcAi.BehaviourTree.StartWhenEnabled = true;
                    npcAi.BehaviourTree.Start();
                }, 1, "RunNewBehTree");
            }
            else
            {
                if (beh == null)
                    return;
                // The outgoing behaviour goes back to BehaviourPool so a later LoadTree can reuse
                // it, and the tree is stopped before the new behaviour is assigned.
                BehaviourPool.Add(npcAi.BehaviourTree.ExternalBehavior);
                StopBehavior(npcAi.BehaviourTree);
                npcAi.BehaviourTree.StartWhenEnabled = false;
                npcAi.BehaviourTree.ExternalBehavior = beh;
                FrameCreator.AddDelayedTask(() =>
                {
                    npcAi.BehaviourTree.StartWhenEnabled = true;
                    npcAi.BehaviourTree.Start();
                }, 1, "RunNewBehTree");
            }
        }
    }
}
