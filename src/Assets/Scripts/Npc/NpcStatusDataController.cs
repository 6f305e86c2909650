/*
 * Decides whether a character is in a given status by testing combinations of the flags in its
 * StatusData. It also finds the first character in a list that is in a status and checks a single
 * status mod. One method writes: it sets the flag tied to a newly launched behaviour tree. The
 * other methods only read.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Npc
{
    /// <summary>
    /// Status rules over NpcStatusData: each StatusE is a test of the character's flags, and a
    /// newly launched tree sets the flags that belong to it.
    /// </summary>
    public static class NpcStatusDataController
    {
        /// <summary>
        /// Each member is one rule in CompareToStatus. A member added here without a matching case
        /// there always tests false.
        /// </summary>
        public enum StatusE
        {
            No,
            IsDead,
            IsCallingCops,
            IsHibernated,
            IsCarriedByPlayer,
            ReportedButNotCovered,
            CanAddSuspicion,
            CanShowSuspicion,
            CanAggressionToNpc,
            CanBeArrested,
            CanBeBlinded,
            CanBeFoundAsBody,
            CanBeFoundAsKiller,
            CanBeInvetigated,
            CanBeKilled,
            CanBePickedByPlayer,
            CanBePoisioned,
            CanBeStunned,
            CanBeSummonedByDance,
            CanBecomeInvisible,
            CanHaveFun,
            CanLaunchExhaustedAnim,
            CanPointToKiller,
            CanSearchBodies,
            CanSeeOtherNpc,
            CanUseUObject,
            PlayerCanPickBody
        }

        // None comes first: it is the default value and what GetCurrentStatusMod gives when no mod is set.
        public enum StatusModE
        {
            None, No, Empty, Line,
            Show, Music, Light, Dj, Smoking, Talk, Violin, Rock,
            Beer, Coctail, Meat, Fustfood, Hotmeal, Snacks, Steak, Shampain, Coffee, Softdrink, Spicy, Sushi, Chicken, Potato, Hardalcohol,
            Gamepad, Injuries, Fear, Fighter, WC, Trash, Garbage, Firealert, Noise, Smell, Shit,
            NoLight, NoDj, NoTrashArt, NoArt, NoCamera, NoMusic, Alco, Nature, Animal, Exoticanimal, ArtObj, Comfort, TrashArt
        }

        /// <summary>
        /// A null character gives false for every status, No included.
        /// </summary>
        public static bool CompareToStatus(this NpcBase npc, StatusE status)
        {
            if (npc == null)
                return false;
            NpcStatusData s = npc.StatusData;
            // down (dead, stunned or drunk asleep) is used only by CanBePickedByPlayer.
            bool down = s.IsDead || s.IsStuned || s.IsDrunkSleep;
            // free means alive, not stunned and not arrested, and most Can rules start from it.
            // Drunk sleep is not part of it, so the rules that exclude sleepers add !IsDrunkSleep
            // themselves.
            bool free = !s.IsDead && !s.IsStuned && !s.IsArrested;
            switch (status)
            {
                // True for any non-null character, so No works as "no requirement".
                case StatusE.No: return true;
                case StatusE.IsDead: return s.IsDead;
                case StatusE.IsCallingCops: return s.IsCallingCops && free;
                case StatusE.IsHibernated: return s.IsHibernated && !s.IsDead;
                // True only when the carrier is the player; being carried by any other character
                // gives false.
                case StatusE.IsCarriedByPlayer: return s.CarryingNpc != null && s.CarryingNpc.StatusData.IsPlayer;
                // A dead, reported and uncovered body is true; once IsCovered is set it is false.
                case StatusE.ReportedButNotCovered: return s.IsDead && s.IsReportedToCops && !s.IsCovered;
                case StatusE.CanAddSuspicion: return free && s.CanModifySusp && !s.IsPlayer && !s.IsCop && !s.IsSpecial;
                case StatusE.CanShowSuspicion: return free && !s.IsPlayer && !s.IsCop && !s.IsSpecial;
                case StatusE.CanAggressionToNpc: return free && !s.IsDrunkSleep && !s.IsPlayer && !s.IsCop && !s.IsSpecial && !s.IsCreature && !s.IsStatic;
                // Does not use free, so a stunned character can still be arrested, while a carried
                // one cannot.
                case StatusE.CanBeArrested: return !s.IsDead && !s.IsArrested && !s.IsCop && s.CarryingNpc == null;
                case StatusE.CanBeBlinded: return free && !s.IsBlinded;
                case StatusE.CanBeFoundAsBody: return s.IsDead && !s.IsCovered;
                case StatusE.CanBeFoundAsKiller: return free && !s.IsDrunkSleep && !s.Invisible && !s.IsHibernated;
                case StatusE.CanBeInvetigated: return s.IsDead && !s.IsCovered && !s.UnderInvestigation;
                case StatusE.CanBeKilled: return !s.IsDead && s.IsKillable && !s.IsHibernated;
                // For example, a stunned non-player who is not covered, not static and not carried
                // gives true; the same character awake gives false.
                case StatusE.CanBePickedByPlayer: return down && !s.IsPlayer && !s.IsCovered && !s.IsStatic && s.CarryingNpc == null;
                case StatusE.CanBePoisioned: return !s.IsDead && s.IsKillable && !s.IsCreature;
                case StatusE.CanBeStunned: return free && s.IsStunable && s.CarryingNpc == null;
                case StatusE.CanBeSummonedByDance: return free && !s.IsDrunkSleep && s.CanReactToDance && !s.IsPlayer && !s.IsCop && !s.IsSpecial && !s.IsStatic && !s.IsBusyWithTask;
                case StatusE.CanBecomeInvisible: return free && !s.Invisible;
                case StatusE.CanHaveFun: return free && !s.IsDrunkSleep && !s.IsLeavingParty && !s.IsPanic;
                // Needs both CarryingNpc and CarriedBody to be null.
                case StatusE.CanLaunchExhaustedAnim: return free && s.CarryingNpc == null && s.CarriedBody == null;
                case StatusE.CanPointToKiller: return free && !s.IsDrunkSleep && !s.IsPlayer && !s.IsCop && !s.IsStatic && s.CarryingNpc == null;
                case StatusE.CanSearchBodies: return s.CanSearchBodies && free && !s.IsDrunkSleep && !s.IsPlayer && !s.IsBlinded;
                case StatusE.CanSeeOtherNpc: return free && !s.IsDrunkSleep && !s.IsBlinded && !s.IsHibernated;
                case StatusE.CanUseUObject: return free && !s.IsHandcuffs && s.CarryingNpc == null;
                // Tested on the would-be carrier: free, allowed to carry, and not already holding
                // a body.
                case StatusE.PlayerCanPickBody: return free && s.CanCarryBody && s.CarriedBody == null;
            }
            // Reached by any status without a case.
            return false;
        }

        public static bool CompareToStatusMod(NpcBase npc, StatusModE mod)
        {
            // A null character gives false; otherwise the mod is read from
            // StatusData.GetStatusMod.
            return npc != null && npc.StatusData.GetStatusMod(mod);
        }

        public static NpcBase GetFirstWithStatus(List<NpcBase> list, StatusE status)
        {
            // Gives null for a null list or when no entry matches; otherwise it gives the first
            // match in list order.
            return list == null ? null : list.Find(e => CompareToStatus(e, status));
        }

        /// <summary>
        /// RunNewBehTree resets the per-tree flags before this runs, so a tree that stands for a
        /// state (calling the cops, fleeing, a show, love, driving) sets that state again here.
        /// </summary>
        public static void UpdateStatusToBehaviour(NpcStatusData status, BehaviourController.TreeBehE tree)
        {
            // Each case only sets one flag, and trees not listed leave the status as it is.
            switch (tree)
            {
                case BehaviourController.TreeBehE.CallCopsBeh:
                case BehaviourController.TreeBehE.CallPolice_event:
                    status.IsCallingCops = true;
                    break;
                case BehaviourController.TreeBehE.RunAwayFromCrimeBeh:
                case BehaviourController.TreeBehE.AggressiveWitness:
                case BehaviourController.TreeBehE.RuntoReportForCop:
                case BehaviourController.TreeBehE.SuspiciousPanicBeh:
                case BehaviourController.TreeBehE.RunInFearFast:
                    status.IsAlerted = true;
                    break;
                case BehaviourController.TreeBehE.DriveAwayBeh:
                    status.IsDrived = true;
                    break;
                case BehaviourController.TreeBehE.MakeShow:
                case BehaviourController.TreeBehE.MakeShowUniversal:
                case BehaviourController.TreeBehE.MakeShowForCommon:
                case BehaviourController.TreeBehE.McStartShow:
                case BehaviourController.TreeBehE.ShowManStartShow:
                case BehaviourController.TreeBehE.LightShow:
                case BehaviourController.TreeBehE.DesignerShow:
                case BehaviourController.TreeBehE.DjShow:
                case BehaviourController.TreeBehE.FoodShow:
                case BehaviourController.TreeBehE.SumoShow:
                    status.IsShow = true;
                    break;
                case BehaviourController.TreeBehE.AdmirerBeh:
                case BehaviourController.TreeBehE.Admirer2Beh:
                case BehaviourController.TreeBehE.LoverClasic:
                case BehaviourController.TreeBehE.LoverChar_event:
                case BehaviourController.TreeBehE.LoveActorUniversal:
                case BehaviourController.TreeBehE.FollowLove:
                case BehaviourController.TreeBehE.FollowLoveFood:
                    status.InLove = true;
                    break;
                case BehaviourController.TreeBehE.CelebrityChar:
                case BehaviourController.TreeBehE.CelebrityChar_event:
                case BehaviourController.TreeBehE.CelebrityCharUniversal:
                case BehaviourController.TreeBehE.CelebrityCharFemale_event:
                case BehaviourController.TreeBehE.CelebrityCharMale_event:
                    status.IsCelebrity = true;
                    break;
                case BehaviourController.TreeBehE.DanceWatcherBeh:
                    // CanBeSummonedByDance requires CanReactToDance, so a character running this
                    // tree cannot be summoned by dance.
                    status.CanReactToDance = false;
                    break;
            }
        }
    }
}
