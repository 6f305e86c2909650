/*
 * Builds game events and hands them out as parameterless callbacks, chosen by enum value through
 * GetActionByType. Most events drive an NPC vehicle onto the scene through the shared
 * NpcVehicleController instance. The simpler form passes a vehicle sub-type and a list of NPC AI
 * types. The richer form passes one or more NpcSpawnerData records, each listing Pathes entries, a
 * start and a default behaviour tree name, and flags, together with a vehicle name. Other events
 * launch a named custom spawner, use a scene object, show a yacht sinking stage, put a status
 * effect on random NPCs, or switch tutorial markers, and some chain other events through
 * FrameCreator delayed tasks. Every member is static and the class keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Workshop.LevelManagement;
using Assets.Scripts.Npc;
using Assets.Scripts.Workshop;
using Assets.Scripts.SceneObjects;
using UnityEngine;
using Pathfinding;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Controllers.Objects.YachtSinking;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;

/// <summary>
/// Derives from MonoBehaviour but declares no fields and no instance members, so callers use the
/// static methods directly and never need a component instance.
/// </summary>
public class TriggerActions : MonoBehaviour
{
    /// <summary>
    /// Each member selects one handler in GetActionByType. Members take implicit values from 0
    /// upward in declaration order, so inserting or reordering members changes the number behind
    /// every later name, and anything that stores these values as integers would then resolve to a
    /// different action.
    /// </summary>
    public enum TrigerActionType
    {
        RunSWAT,
        TutorialFirstKill,
        TutorialUseTrap,
        FireTruckPassBy,
        RunSpecialAgent,
        RunPestControl,
        RunPlayerBodyguard,
        RunGoGoGirls,
        RunRacer,
        RunDealerSwat,
        RunSecurity,
        RunBikersRiot,
        RunSimpleGirls,
        RunBodyBilders,
        RunBear,
        RunBearKiller,
        RunMerchant,
        RunKillerSoldier,
        RunPizzaMan,
        RunCarnaval,
        RunKonga,
        RunZombie,
        RunTornado,
        RunButcher,
        RunAliens,
        RunThief,
        RunHotFloor,
        RunRoomFire,
        YachtSinkingStageFirst,
        YachtSinkingStageSecond,
        YachtSinking,
        TaxiDriverEvent,
        JokerEvent,
        DrunkRichyEvent,
        DriveInLimoEvent,
        StinkGuyEvent,
        NudeAndFunEvent,
        StayAloneRichEvent,
        TakeAwayCrowdEvent,
        TakeAwayPersonEvent,
        ThiefItemEvent,
        FireEmergencyEvent,
        RichGuyEvent,
        CelebrityPhotoEvent,
        MerchantEvent,
        SwatMerchantEvent,
        CopSuspectionEvent,
        LoversEvent,
        BikerFightEvent,
        ThiefEvent,
        PhotographerEvent,
        BadPhotographerEvent,
        JohnnyDeppEvent,
        PartyGuardsEvent,
        RunArcusFriendsEvent,
        RundomVisitorEvent,
        RunKeyfEvent,
        RunKeyfHaterEvent,
        RunPositiveVisitorEvent,
        PositiveGirlsEvent,
        ShowVisitorEvent,
        ForeverAloneRichEvent,
        RunThiefVisitorEvent,
        RunPunkVisitorEvent,
        RunBikerVisitorEvent,
        OneVisitorEvent,
        DrunkRichyVisitor,
        ArcusDislikeEvent,
        ArcusDislikeDarkEvent,
        SetThiefEvent,
        MarenaEvent,
        DariusEventCops,
        HenEvent,
        BearEvent,
        NinjaEvent,
        UFOVisitors,
        CelebrityPhotoMaleEvent,
        CelebrityPhotoFemaleEvent,
        FBIBribeEvent,
        DrunkGirlEvent,
        CrazyGuyEvent,
        ImigrationBribeEvent,
        ComeInFemaleEvent,
        ComeInMaleEvent,
        ComeInFighterEvent,
        ComeInGeekEvent,
        ComeInNeighbourEvent,
        CallPoliceEvent,
        GoodCoctailsEvent,
        BadCoctailsEvent
    }

    /// <summary>
    /// Resolves an event type to the static method that stages it, returned as an Action so the
    /// caller decides when to run it. Nothing runs here; the switch only picks a method group.
    /// Every declared member of TrigerActionType has a case, so the fallback no-op is returned only
    /// for an integer cast to the enum that matches no member.
    /// </summary>
    public static Action GetActionByType(TrigerActionType actionType)
    {
        // Starts as an empty lambda so an unmatched value still gives a callable delegate rather
        // than null, and invoking it does nothing.
        Action action = () => { };
        switch (actionType)
        {
            // Each assignment converts a static parameterless method group to Action. Several
            // cases map to a method whose name differs from the enum member, for example
            // DariusEventCops to RunDariusEvent and TakeAwayPersonEvent to RunTakeAwayPerson.
            case TrigerActionType.RunSWAT:
                action = RunSWATAction;
                break;
            case TrigerActionType.TutorialFirstKill:
                action = TutorialFirstKill;
                break;
            case TrigerActionType.TutorialUseTrap:
                action = TutorialUseTrap;
                break;
            case TrigerActionType.FireTruckPassBy:
                action = FireTruckPassBy;
                break;
            case TrigerActionType.RunSpecialAgent:
                action = RunSpecialAgentAction;
                break;
            case TrigerActionType.RunPestControl:
                action = RunPestControlAction;
                break;
            case TrigerActionType.RunPlayerBodyguard:
                action = RunPlayerBodyguardAction;
                break;
            case TrigerActionType.RunGoGoGirls:
                action = RunGoGoGirlsAction;
                break;
            case TrigerActionType.RunRacer:
                action = RunRacerAction;
                break;
            case TrigerActionType.RunDealerSwat:
                action = RunDealerSwatAction;
                break;
            case TrigerActionType.RunSecurity:
                action = RunSecurityAction;
                break;
            case TrigerActionType.RunBikersRiot:
                action = RunBikersRiotAction;
                break;
            case TrigerActionType.RunSimpleGirls:
                action = RunSimpleGirlsAction;
                break;
            case TrigerActionType.RunBodyBilders:
                action = RunBodyBildersAction;
                break;
            case TrigerActionType.RunBear:
                action = RunBearAction;
                break;
            case TrigerActionType.RunBearKiller:
                action = RunBearKillerAction;
                break;
            case TrigerActionType.RunMerchant:
                action = RunMerchantAction;
                break;
            case TrigerActionType.RunKillerSoldier:
                action = RunKillerSoldierAction;
                break;
            case TrigerActionType.RunPizzaMan:
                action = RunPizzaManAction;
                break;
            case TrigerActionType.RunCarnaval:
                action = RunCarnavalAction;
                break;
            case TrigerActionType.RunKonga:
                action = RunKongaAction;
                break;
            case TrigerActionType.RunZombie:
                action = RunZombieAction;
                break;
            case TrigerActionType.RunTornado:
                action = RunTornadoAction;
                break;
            case TrigerActionType.RunButcher:
                action = RunButcherAction;
                break;
            case TrigerActionType.RunAliens:
                action = RunAliensAction;
                break;
            case TrigerActionType.RunThief:
                action = RunThiefAction;
                break;
            case TrigerActionType.RunHotFloor:
                action = RunHotFloorAction;
                break;
            case TrigerActionType.RunRoomFire:
                action = RunRoomFireAction;
                break;
            case TrigerActionType.YachtSinkingStageFirst:
                action = YachtSinkingStageFirstAction;
                break;
            case TrigerActionType.YachtSinkingStageSecond:
                action = YachtSinkingStageSecondAction;
                break;
            case TrigerActionType.YachtSinking:
                action = YachtSinkingAction;
                break;
            case TrigerActionType.TaxiDriverEvent:
                action = RunTaxiDriverEvent;
                break;
            case TrigerActionType.JokerEvent:
                action = RunJokerEvent;
                break;
            case TrigerActionType.DariusEventCops:
                action = RunDariusEvent;
                break;
            case TrigerActionType.DrunkRichyEvent:
                action = RunDrunkRichyEvent;
                break;
            case TrigerActionType.DriveInLimoEvent:
                action = RunDriveInLimoEvent;
                break;
            case TrigerActionType.StinkGuyEvent:
                action = RunStinkGuyEvent;
                break;
            case TrigerActionType.NudeAndFunEvent:
                action = RunNudeAndFunEvent;
                break;
            case TrigerActionType.StayAloneRichEvent:
                action = RunStayAloneRichEvent;
                break;
            case TrigerActionType.TakeAwayCrowdEvent:
                action = RunTakeAwayCrowdEvent;
                break;
            case TrigerActionType.TakeAwayPersonEvent:
                action = RunTakeAwayPerson;
                break;
            case TrigerActionType.ThiefItemEvent:
                action = RunThiefItemEvent;
                break;
            case TrigerActionType.FireEmergencyEvent:
                action = RunFireEmergencyEvent;
                break;
            case TrigerActionType.RichGuyEvent:
                action = RunRichGuyEvent;
                break;
            case TrigerActionType.CelebrityPhotoEvent:
                action = RunCelebrityPhotoEvent;
                break;
            case TrigerActionType.MerchantEvent:
                action = RunMerchantEvent;
                break;
            case TrigerActionType.SwatMerchantEvent:
                action = RunSwatMerchantEvent;
                break;
            case TrigerActionType.CopSuspectionEvent:
                action = RunCopSuspectionEvent;
                break;
            case TrigerActionType.LoversEvent:
                action = RunLoversEvent;
                break;
            case TrigerActionType.BikerFightEvent:
                action = RunBikerFightEvent;
                break;
            case TrigerActionType.ThiefEvent:
                action = RunThiefEvent;
                break;
            case TrigerActionType.BadPhotographerEvent:
                action = RunBadPhotographerEvent;
                break;
            case TrigerActionType.PhotographerEvent:
                action = RunPhotographerEvent;
                break;
            case TrigerActionType.JohnnyDeppEvent:
                action = RunJohnnyDeppEvent;
                break;
            case TrigerActionType.PartyGuardsEvent:
                action = RunPartyGuardsEvent;
                break;
            case TrigerActionType.RunArcusFriendsEvent:
                action = RunArcusFriendsEvent;
                break;
            case TrigerActionType.RundomVisitorEvent:
                action = RunRundomVisitorEvent;
                break;
            case TrigerActionType.RunPositiveVisitorEvent:
                action = RunPositiveVisitorEvent;
                break;
            case TrigerActionType.ShowVisitorEvent:
                action = RunShowVisitorEvent;
                break;
            case TrigerActionType.PositiveGirlsEvent:
                action = RunPositiveGirlsEvent;
                break;
            case TrigerActionType.RunPunkVisitorEvent:
                action = RunPunkVisitorEvent;
                break;
            case TrigerActionType.RunBikerVisitorEvent:
                action = RunBikerVisitorEvent;
                break;
            case TrigerActionType.RunThiefVisitorEvent:
                action = RunThiefVisitorEvent;
                break;
            case TrigerActionType.RunKeyfEvent:
                action = RunKeyfEvent;
                break;
            case TrigerActionType.RunKeyfHaterEvent:
                action = RunKeyfHaterEvent;
                break;
            case TrigerActionType.ForeverAloneRichEvent:
                action = RunForeverAloneRichEvent;
                break;
            case TrigerActionType.OneVisitorEvent:
                action = RunOneVisitorEvent;
                break;
            case TrigerActionType.DrunkRichyVisitor:
                action = RunDrunkRichyVisitor;
                break;
            case TrigerActionType.ArcusDislikeEvent:
                action = RunArcusDislikeEvent;
                break;
            case TrigerActionType.ArcusDislikeDarkEvent:
                action = RunArcusDislikeDarkEvent;
                break;
            case TrigerActionType.SetThiefEvent:
                action = RunSetThiefEvent;
                break;
            case TrigerActionType.MarenaEvent:
                action = RunMarenaEvent;
                break;
            case TrigerActionType.HenEvent:
                action = RunHenEvent;
                break;
            case TrigerActionType.BearEvent:
                action = RunBearEvent;
                break;
            case TrigerActionType.UFOVisitors:
                action = RunUFOVisitors;
                break;
            case TrigerActionType.NinjaEvent:
                action = RunNinjaEvent;
                break;
            case TrigerActionType.CelebrityPhotoMaleEvent:
                action = RunCelebrityPhotoMaleEvent;
                break;
            case TrigerActionType.CelebrityPhotoFemaleEvent:
                action = RunCelebrityPhotoFemaleEvent;
                break;
            case TrigerActionType.FBIBribeEvent:
                action = RunFBIBribeEvent;
                break;
            case TrigerActionType.DrunkGirlEvent:
                action = RunDrunkGirlEvent;
                break;
            case TrigerActionType.CrazyGuyEvent:
                action = RunCrazyGuyEvent;
                break;
            case TrigerActionType.ImigrationBribeEvent:
                action = RunImigrationBribeEvent;
                break;
            case TrigerActionType.ComeInFemaleEvent:
                action = RunComeInFemaleEvent;
                break;
            case TrigerActionType.ComeInFighterEvent:
                action = RunComeInFighterEvent;
                break;
            case TrigerActionType.ComeInGeekEvent:
                action = RunComeInGeekEvent;
                break;
            case TrigerActionType.ComeInMaleEvent:
                action = RunComeInMaleEvent;
                break;
            case TrigerActionType.CallPoliceEvent:
                action = RunCallPoliceEvent;
                break;
            case TrigerActionType.ComeInNeighbourEvent:
                action = RunComeInNeighbourEvent;
                break;
            case TrigerActionType.GoodCoctailsEvent:
                action = RunGoodCoctailEvent;
                break;
            case TrigerActionType.BadCoctailsEvent:
                action = RunBadCoctailEvent;
                break;
        }
        // Always non-null, since the variable starts with a no-op and each case assigns a method
        // group.
        return action;
    }


    #region Triggers For Zones

    /// <summary>
    /// Drives in a SWAT vehicle sub-type carrying the SWAT NPC AI type. The returned vehicle is not
    /// kept, so no drive-out condition is set here.
    /// </summary>
    private static void RunSWATAction()
    {
        // The list names the AI types the vehicle should spawn; each zone trigger below builds a
        // fresh one-element list so no call shares its list with another.
        var npcSpawnerDatas = new List<NpcAiController.NpcAiTypeE>();
        npcSpawnerDatas.Add(NpcAiController.NpcAiTypeE.SWAT);

        // NpcVehicleController.Instance must exist when the trigger fires, because it is
        // dereferenced without a check.
        NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.SWAT, npcSpawnerDatas);
    }

    /// <summary>
    /// Same pattern as RunSWATAction with the Fireman sub-type and AI type, and likewise no
    /// drive-out condition.
    /// </summary>
    private static void FireTruckPassBy()
    {
        var npcSpawnerDatas = new List<NpcAiController.NpcAiTypeE>();
        npcSpawnerDatas.Add(NpcAiController.NpcAiTypeE.Fireman);

        NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.Fireman, npcSpawnerDatas);
    }

    /// <summary>
    /// Special agent version of the one-type drive-in; the vehicle result is discarded, so its
    /// leaving depends entirely on the controller's own settings.
    /// </summary>
    public static void RunSpecialAgentAction()
    {
        var npcSpawnerDatas = new List<NpcAiController.NpcAiTypeE>();
        npcSpawnerDatas.Add(NpcAiController.NpcAiTypeE.SpecialAgent);

        NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.SpecialAgent, npcSpawnerDatas);
    }

    /// <summary>
    /// Pest control version of the one-type drive-in with no drive-out condition set.
    /// </summary>
    public static void RunPestControlAction()
    {
        var npcSpawnerDatas = new List<NpcAiController.NpcAiTypeE>();
        npcSpawnerDatas.Add(NpcAiController.NpcAiTypeE.PestControl);

        NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.PestControl, npcSpawnerDatas);
    }

    /// <summary>
    /// Drives in the PlayerBodyguard sub-type with PlayerBodyguard NPCs. RunSecurityAction reuses
    /// the same vehicle sub-type with Security NPCs and a timer, so the two differ in NPC type and
    /// in that timer.
    /// </summary>
    public static void RunPlayerBodyguardAction()
    {
        var npcSpawnerDatas = new List<NpcAiController.NpcAiTypeE>();
        npcSpawnerDatas.Add(NpcAiController.NpcAiTypeE.PlayerBodyguard);

        NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.PlayerBodyguard, npcSpawnerDatas);
    }

    /// <summary>
    /// Drives in go-go girls and, when the controller returns a vehicle, puts it on a timed
    /// drive-out.
    /// </summary>
    public static void RunGoGoGirlsAction()
    {
        var npcSpawnerDatas = new List<NpcAiController.NpcAiTypeE>();
        npcSpawnerDatas.Add(NpcAiController.NpcAiTypeE.GoGoGirl);

        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.GoGoGirls, npcSpawnerDatas);

        // DriveInNpcVehicleSub may return null, in which case no drive-out condition is set and
        // nothing else happens.
        if (vehicle != null)
        {
            // OnTimer is passed with 150 as its numeric argument; most zone triggers in this
            // region repeat the same pair.
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.OnTimer, 150);
        }
    }

    /// <summary>
    /// Drives in a racer. The vehicle is held in a local but no drive-out condition is set, unlike
    /// the go-go girls and security handlers.
    /// </summary>
    public static void RunRacerAction()
    {
        var npcSpawnerDatas = new List<NpcAiController.NpcAiTypeE>();
        npcSpawnerDatas.Add(NpcAiController.NpcAiTypeE.Racer);

        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.Racer, npcSpawnerDatas);
    }

    /// <summary>
    /// Reuses the SWAT vehicle sub-type but fills it with DealerSwat NPCs, so the vehicle matches
    /// RunSWATAction while the passengers differ. No drive-out condition is set.
    /// </summary>
    public static void RunDealerSwatAction()
    {
        var npcSpawnerDatas = new List<NpcAiController.NpcAiTypeE>();
        npcSpawnerDatas.Add(NpcAiController.NpcAiTypeE.DealerSwat);

        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.SWAT, npcSpawnerDatas);
    }

    /// <summary>
    /// Security NPCs arrive in the PlayerBodyguard vehicle sub-type, then the vehicle gets the
    /// OnTimer condition with 150 when it is non-null.
    /// </summary>
    public static void RunSecurityAction()
    {
        var npcSpawnerDatas = new List<NpcAiController.NpcAiTypeE>();
        npcSpawnerDatas.Add(NpcAiController.NpcAiTypeE.Security);

        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.PlayerBodyguard, npcSpawnerDatas);

        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.OnTimer, 150);
        }
    }

    /// <summary>
    /// Drives in the Biker sub-type carrying Biker NPCs and sets the timed drive-out when a vehicle
    /// comes back.
    /// </summary>
    public static void RunBikersRiotAction()
    {
        // Writes a marker to the Unity console each time the riot starts.
        Debug.Log("---- RunBikersRiotAction ----");
        var npcSpawnerDatas = new List<NpcAiController.NpcAiTypeE>();
        npcSpawnerDatas.Add(NpcAiController.NpcAiTypeE.Biker);
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.Biker, npcSpawnerDatas);
        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.OnTimer, 150);
        }
    }

    /// <summary>
    /// Simple girls drive-in with the same null-guarded OnTimer 150 drive-out as the go-go girls
    /// handler.
    /// </summary>
    public static void RunSimpleGirlsAction()
    {
        var npcSpawnerDatas = new List<NpcAiController.NpcAiTypeE>();
        npcSpawnerDatas.Add(NpcAiController.NpcAiTypeE.SimpleGirls);

        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.SimpleGirls, npcSpawnerDatas);

        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.OnTimer, 150);
        }
    }

    /// <summary>
    /// Bodybuilder drive-in, identical in shape to RunSimpleGirlsAction except for the sub-type and
    /// AI type.
    /// </summary>
    public static void RunBodyBildersAction()
    {
        var npcSpawnerDatas = new List<NpcAiController.NpcAiTypeE>();
        npcSpawnerDatas.Add(NpcAiController.NpcAiTypeE.BodyBilders);

        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.BodyBilders, npcSpawnerDatas);

        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.OnTimer, 150);
        }
    }

    /// <summary>
    /// Uses the three-argument DriveInNpcVehicleSub overload: the Bear sub-type, the Creature AI
    /// type and the extra string "Bear".
    /// </summary>
    public static void RunBearAction()
    {
        var npcSpawnerDatas = new List<NpcAiController.NpcAiTypeE>();
        npcSpawnerDatas.Add(NpcAiController.NpcAiTypeE.Creature);

        // The third argument is the only thing that separates this handler from
        // RunBearKillerAction, which passes "BearKill" with the same sub-type and AI type.
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.Bear, npcSpawnerDatas, "Bear");

        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.OnTimer, 150);
        }
    }

    /// <summary>
    /// Same vehicle sub-type and Creature AI type as RunBearAction, with "BearKill" as the extra
    /// string, then the usual timed drive-out.
    /// </summary>
    public static void RunBearKillerAction()
    {
        var npcSpawnerDatas = new List<NpcAiController.NpcAiTypeE>();
        npcSpawnerDatas.Add(NpcAiController.NpcAiTypeE.Creature);

        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.Bear, npcSpawnerDatas, "BearKill");

        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.OnTimer, 150);
        }
    }

    /// <summary>
    /// Merchant drive-in: the AI type is Normal and the extra string "Merchant" is passed with the
    /// Merchant sub-type.
    /// </summary>
    public static void RunMerchantAction()
    {
        var npcSpawnerDatas = new List<NpcAiController.NpcAiTypeE>();
        // Normal is used as the AI type here and in the killer soldier, pizza, carnival and thief
        // handlers; those differ only by sub-type and the string argument.
        npcSpawnerDatas.Add(NpcAiController.NpcAiTypeE.Normal);
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.Merchant, npcSpawnerDatas, "Merchant");

        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.OnTimer, 150);
        }
    }

    /// <summary>
    /// Killer soldier drive-in with Normal AI type, the KillerSoldier sub-type and the matching
    /// string, plus the timed drive-out.
    /// </summary>
    public static void RunKillerSoldierAction()
    {
        var npcSpawnerDatas = new List<NpcAiController.NpcAiTypeE>();
        npcSpawnerDatas.Add(NpcAiController.NpcAiTypeE.Normal);
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.KillerSoldier, npcSpawnerDatas, "KillerSoldier");

        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.OnTimer, 150);
        }
    }

    /// <summary>
    /// Pizza drive-in; the string argument is "PizzaSpawner" rather than the sub-type name, which
    /// is the only handler here whose string and sub-type names differ in that way.
    /// </summary>
    public static void RunPizzaManAction()
    {
        var npcSpawnerDatas = new List<NpcAiController.NpcAiTypeE>();
        npcSpawnerDatas.Add(NpcAiController.NpcAiTypeE.Normal);
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.PizzaMan, npcSpawnerDatas, "PizzaSpawner");

        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.OnTimer, 150);
        }
    }

    /// <summary>
    /// Carnival drive-in with Normal AI type and the Carnaval sub-type and string, then the timed
    /// drive-out.
    /// </summary>
    public static void RunCarnavalAction()
    {
        var npcSpawnerDatas = new List<NpcAiController.NpcAiTypeE>();
        npcSpawnerDatas.Add(NpcAiController.NpcAiTypeE.Normal);
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.Carnaval, npcSpawnerDatas, "Carnaval");

        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.OnTimer, 150);
        }
    }

    /// <summary>
    /// Does not drive in a vehicle; it asks the shared SpawnerController to start the custom
    /// spawner registered under "Zombie".
    /// </summary>
    public static void RunZombieAction()
    {
        SpawnerController.Instance.LaunchCustomSpawner("Zombie");
    }

    /// <summary>
    /// Starts the custom spawner named "Tornado" through the same SpawnerController call as the
    /// zombie handler.
    /// </summary>
    public static void RunTornadoAction()
    {
        SpawnerController.Instance.LaunchCustomSpawner("Tornado");
    }

    /// <summary>
    /// Reuses the Biker vehicle sub-type with Butcher NPCs and the "Butcher" string, so it shares
    /// its vehicle type with RunBikersRiotAction.
    /// </summary>
    public static void RunButcherAction()
    {
        var npcSpawnerDatas = new List<NpcAiController.NpcAiTypeE>();
        npcSpawnerDatas.Add(NpcAiController.NpcAiTypeE.Butcher);
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.Biker, npcSpawnerDatas, "Butcher");

        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.OnTimer, 150);
        }
    }

    /// <summary>
    /// Thief drive-in through the Thief sub-type with Normal AI type and the "ThiefSuicide" string,
    /// plus the timed drive-out.
    /// </summary>
    public static void RunThiefAction()
    {
        var npcSpawnerDatas = new List<NpcAiController.NpcAiTypeE>();
        npcSpawnerDatas.Add(NpcAiController.NpcAiTypeE.Normal);
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.Thief, npcSpawnerDatas, "ThiefSuicide");

        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.OnTimer, 150);
        }
    }

    /// <summary>
    /// Activates a scene object instead of spawning NPCs: the first registered object of type
    /// RunRoofKonga is used.
    /// </summary>
    public static void RunKongaAction()
    {
        // Only the first object from the list is used; the scene must hold at least one object of
        // this type, since the result of FirstOrDefault goes straight to Use.
        var uobject = UObjectsController.GetUObjFromListByType(UObjectBase.ObjectAiTypeE.RunRoofKonga).FirstOrDefault();
        uobject.Use();
    }

    /// <summary>
    /// Uses the first registered NeonFloor object, with the same requirement that at least one
    /// exists.
    /// </summary>
    public static void RunHotFloorAction()
    {
        var uobject = UObjectsController.GetUObjFromListByType(UObjectBase.ObjectAiTypeE.NeonFloor).FirstOrDefault();
        uobject.Use();
    }

    /// <summary>
    /// Uses the first registered RoomFire object, again relying on at least one being registered.
    /// </summary>
    public static void RunRoomFireAction()
    {
        var uobject = UObjectsController.GetUObjFromListByType(UObjectBase.ObjectAiTypeE.RoomFire).FirstOrDefault();
        uobject.Use();
    }

    /// <summary>
    /// Alien drive-in that waits on its passengers instead of a clock.
    /// </summary>
    public static void RunAliensAction()
    {
        var npcSpawnerDatas = new List<NpcAiController.NpcAiTypeE>();
        npcSpawnerDatas.Add(NpcAiController.NpcAiTypeE.Alien);

        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.Aliens, npcSpawnerDatas, "Aliens");

        if (vehicle != null)
        {
            // OnAllSpawnedNpcNull replaces the OnTimer condition used elsewhere in this region;
            // 150 is still passed as the numeric argument.
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.OnAllSpawnedNpcNull, 150);
        }
    }

    /// <summary>
    /// Asks the shared SinkingController to show the First yacht stage.
    /// </summary>
    public static void YachtSinkingStageFirstAction()
    {
        SinkingController.Instance.ShowStage(SinkingController.YachtStage.First);
    }

    /// <summary>
    /// Shows the Second stage through the same controller call.
    /// </summary>
    public static void YachtSinkingStageSecondAction()
    {
        SinkingController.Instance.ShowStage(SinkingController.YachtStage.Second);
    }

    /// <summary>
    /// Passes Both, the third stage value, so one trigger covers what the two stage triggers do
    /// separately.
    /// </summary>
    public static void YachtSinkingAction()
    {
        SinkingController.Instance.ShowStage(SinkingController.YachtStage.Both);
    }
    #endregion

    #region Run Binding Events

    /// <summary>
    /// Three bikers arrive by the flying vehicle template, with the vehicle named by
    /// GameVehicleE.CopterAmbulance1. No enum member maps to this method in GetActionByType.
    /// </summary>
    public static void RunBikerFightEventAlt()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        // Pathes is replaced with a fresh three-slot array, so the count of passengers equals the
        // number of entries written below.
        npcSpawnerData.Pathes = new string[3];

        npcSpawnerData.Pathes[0] = "Biker1";
        npcSpawnerData.Pathes[1] = "Biker1";
        npcSpawnerData.Pathes[2] = "Biker1";

        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.BikerFight_event.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        // DriveInNpcVehicle takes the vehicle by name string, so the enum value is turned into its
        // identifier text with ToString.
        NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleFlyingTemplate, npcSpawnerData, GameVehicleE.CopterAmbulance1.ToString());
    }

    /// <summary>
    /// Drives in a single thief using NpcVehicleTemplate2 and car_10, starting on Thief_event and
    /// falling back to DefaultForAllBeh.
    /// </summary>
    public static void RunThiefEvent()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        // Writes slot 0 of the Pathes array the new NpcSpawnerData already holds, so its
        // constructor has to supply an array with at least one slot; every handler that skips the
        // new string[] line relies on this.
        npcSpawnerData.Pathes[0] = "Thief1";
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.Thief_event.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate2, npcSpawnerData, GameVehicleE.car_10.ToString());
    }

    /// <summary>
    /// One photographer in a cadillac_1 on NpcVehicleTemplate2 with the Photographer_event start
    /// behaviour and no drive-out condition.
    /// </summary>
    public static void RunPhotographerEvent()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes[0] = "Photographer1";
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.Photographer_event.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate2, npcSpawnerData, GameVehicleE.cadillac_1.ToString());
    }

    /// <summary>
    /// Same setup as RunPhotographerEvent except the start behaviour is PhotographerBad_event.
    /// </summary>
    public static void RunBadPhotographerEvent()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes[0] = "Photographer1";
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.PhotographerBad_event.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate2, npcSpawnerData, GameVehicleE.cadillac_1.ToString());
    }

    /// <summary>
    /// Two bikers on NpcVehicleTemplate3 in car_10, starting on BikerFight_event; RunMarenaEvent
    /// schedules this method as its second step.
    /// </summary>
    public static void RunBikerFightEvent()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes = new string[2];
        npcSpawnerData.Pathes[0] = "Biker1";
        npcSpawnerData.Pathes[1] = "Biker1";
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.BikerFight_event.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.car_10.ToString());
    }

    /// <summary>
    /// Picks one of three visitor groups from a single roll.
    /// </summary>
    public static void RunRundomVisitorEvent()
    {
        // Range with int bounds excludes the upper bound, so the roll is 0 to 99.
        var random = UnityEngine.Random.Range(0, 100);
        // Traced: 0 to 32 gives geeks (33 values), 34 to 65 gives males (32 values), and 33 plus
        // 66 to 99 fall to the else branch and give females (35 values), because 33 fails both the
        // first test and the strict greater-than test.
        if (random < 33)
            RunGeekVisitors();
        else if (random > 33 && random < 66)
            RunMaleVisitors();
        else
            RunFemaleVisitors();
    }

    /// <summary>
    /// Geek group of four on NpcVehicleTemplate3 in car_10; the vehicle leaves right after
    /// spawning.
    /// </summary>
    private static void RunGeekVisitors()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        // Four entries, two of them the same string, so two NPCs come from "MonsterHighKill".
        npcSpawnerData.Pathes = new string[4];
        npcSpawnerData.Pathes[0] = "MonsterHigh1";
        npcSpawnerData.Pathes[1] = "Nude2w";
        npcSpawnerData.Pathes[2] = "MonsterHighKill";
        npcSpawnerData.Pathes[3] = "MonsterHighKill";
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.GeekRundomVisitor.ToString();
        // After the start tree the NPCs fall back to ChaseEnterBeh, as in the male and female
        // groups.
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.ChaseEnterBeh.ToString();
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.car_10.ToString());

        if (vehicle != null)
        {
            // ImmediatleyAfterSpawn with 20 is the drive-out pair used by most of the visitor
            // handlers, in contrast to the 150 used by the crowd and merchant handlers.
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.ImmediatleyAfterSpawn, 20);
        }
    }

    /// <summary>
    /// Male group of four with MaleRundomVisitor as the start tree; otherwise configured like the
    /// geek group.
    /// </summary>
    private static void RunMaleVisitors()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes = new string[4];
        npcSpawnerData.Pathes[0] = "Guy5w";
        npcSpawnerData.Pathes[1] = "SpecialAgent2";
        npcSpawnerData.Pathes[2] = "Guy4";
        npcSpawnerData.Pathes[3] = "Guy3";
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.MaleRundomVisitor.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.ChaseEnterBeh.ToString();
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.car_10.ToString());

        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.ImmediatleyAfterSpawn, 20);
        }
    }

    /// <summary>
    /// Female group of four with FemaleRundomVisitor as the start tree; otherwise configured like
    /// the geek group.
    /// </summary>
    private static void RunFemaleVisitors()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes = new string[4];
        npcSpawnerData.Pathes[0] = "Chik4";
        npcSpawnerData.Pathes[1] = "Chik5";
        npcSpawnerData.Pathes[2] = "Model2";
        npcSpawnerData.Pathes[3] = "Pamela2";
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.FemaleRundomVisitor.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.ChaseEnterBeh.ToString();
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.car_10.ToString());

        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.ImmediatleyAfterSpawn, 20);
        }
    }

    /// <summary>
    /// Fills one spawner record with thirty identical "Hen" entries and drives them in an
    /// insect_car.
    /// </summary>
    public static void RunHenEvent()
    {
        var npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes = new string[30];

        // The loop bound must match the array length of 30; a smaller array would throw on the
        // first index past its end.
        for (int i = 0; i < 30; i++)
        {
            npcSpawnerData.Pathes[i] = "Hen";
        }

        // IsSpecial and RewritePersonsData are both set, and both behaviour slots use Hen_event,
        // so the NPCs never fall back to a general tree.
        npcSpawnerData.IsSpecial = true;
        npcSpawnerData.RewritePersonsData = true;

        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.Hen_event.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.Hen_event.ToString();

        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.insect_car.ToString());

        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.ImmediatleyAfterSpawn, 20);
        }
    }

    /// <summary>
    /// Six aliens in the ass_1 vehicle, special and with persons data rewritten, leaving the
    /// vehicle right after spawn.
    /// </summary>
    public static void RunUFOVisitors()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        // The three alien names repeat once, so each of Alien1, Alien2 and Alien3 appears twice.
        npcSpawnerData.Pathes = new string[6];
        npcSpawnerData.Pathes[0] = "Alien1";
        npcSpawnerData.Pathes[1] = "Alien2";
        npcSpawnerData.Pathes[2] = "Alien3";
        npcSpawnerData.Pathes[3] = "Alien1";
        npcSpawnerData.Pathes[4] = "Alien2";
        npcSpawnerData.Pathes[5] = "Alien3";
        npcSpawnerData.IsSpecial = true;
        npcSpawnerData.RewritePersonsData = true;
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.RundomRoadAlienVisitor.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.DrunkRichy_vitor.ToString();

        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.ass_1.ToString());

        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.ImmediatleyAfterSpawn, 20);
        }
    }

    /// <summary>
    /// A single special NPC whose start and default behaviours are both Ninja_event, driven in via
    /// car_8 with the immediate drive-out.
    /// </summary>
    public static void RunNinjaEvent()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes = new string[1];
        npcSpawnerData.Pathes[0] = "Ninja";
        npcSpawnerData.IsSpecial = true;
        npcSpawnerData.RewritePersonsData = true;
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.Ninja_event.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.Ninja_event.ToString();

        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.car_8.ToString());

        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.ImmediatleyAfterSpawn, 20);
        }
    }

    /// <summary>
    /// Puts two spawner records in one red_hummer: one "BearKill" entry on BearMain_event and three
    /// "Bear1" entries on Bear_event.
    /// </summary>
    public static void RunBearEvent()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        NpcSpawnerData npcSpawnerData2 = new NpcSpawnerData();

        // Uses the DriveInNpcVehicle overload taking an array of records, so each group keeps its
        // own behaviour trees.
        var npcSpawnerDatas = new NpcSpawnerData[2];

        npcSpawnerData.Pathes = new string[1];
        npcSpawnerData.Pathes[0] = "BearKill";
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.BearMain_event.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.BearMain_event.ToString();

        npcSpawnerData2.Pathes = new string[3];
        npcSpawnerData2.Pathes[0] = "Bear1";
        npcSpawnerData2.Pathes[1] = "Bear1";
        npcSpawnerData2.Pathes[2] = "Bear1";
        npcSpawnerData2.StartBehaviour = BehaviourController.TreeBehE.Bear_event.ToString();
        npcSpawnerData2.DefaultBehaviour = BehaviourController.TreeBehE.Bear_event.ToString();

        // Slots are filled out of order, but only the indices matter: slot 0 holds the single main
        // entry and slot 1 the group of three.
        npcSpawnerDatas[1] = npcSpawnerData2;
        npcSpawnerDatas[0] = npcSpawnerData;

        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerDatas, GameVehicleE.red_hummer.ToString());

        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.ImmediatleyAfterSpawn, 20);
        }
    }

    /// <summary>
    /// Picks one NPC name at random and drives it in alone in car_10.
    /// </summary>
    public static void RunOneVisitorEvent()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes = new string[1];
        // Nine names, indexed 0 to 8; the branch below depends on "SpecialAgent2" sitting at index
        // 7.
        string[] persArray = new string[] { "MonsterHigh1", "Chik4", "Model2", "Guy5w", "Nude2w", "MonsterHighKill", "Drummer" , "SpecialAgent2", "Pamela2" };
        // Range(0, 9) with ints yields 0 to 8, so each of the nine entries can be picked.
        var rIndex = UnityEngine.Random.Range(0, 9);
        npcSpawnerData.Pathes[0] = persArray[rIndex];

        // Only index 7 gets MaleRundomVisitor; every other pick, including "Guy5w" at index 3,
        // starts on FemaleRundomVisitor. Moving entries in the array changes which NPC gets the
        // male tree.
        if (rIndex == 7)
            npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.MaleRundomVisitor.ToString();
        else
            npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.FemaleRundomVisitor.ToString();

        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.ChaseEnterBeh.ToString();
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.car_10.ToString());

        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.ImmediatleyAfterSpawn, 20);
        }
    }

    /// <summary>
    /// Five bikers, three of "Biker1" and two of "Biker2", whose default tree is
    /// BikerFight_visitor.
    /// </summary>
    public static void RunBikerVisitorEvent()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes = new string[5];
        npcSpawnerData.Pathes[0] = "Biker1";
        npcSpawnerData.Pathes[1] = "Biker1";
        npcSpawnerData.Pathes[2] = "Biker1";
        npcSpawnerData.Pathes[3] = "Biker2";
        npcSpawnerData.Pathes[4] = "Biker2";
        // Range(0, 2) yields 0 or 1, so the start tree is RundomRoadVisitor or RundomVisitor with
        // even odds; the thief, punk and drunk rich visitor handlers use the same coin flip.
        npcSpawnerData.StartBehaviour = UnityEngine.Random.Range(0, 2) == 0 ? BehaviourController.TreeBehE.RundomRoadVisitor.ToString() : BehaviourController.TreeBehE.RundomVisitor.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.BikerFight_visitor.ToString();
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.car_10.ToString());

        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.ImmediatleyAfterSpawn, 20);
        }
    }

    /// <summary>
    /// One "Thief2" NPC whose default tree is ThiefItem_event, so after the randomly chosen start
    /// tree it follows the same tree RunThiefItemEvent starts with.
    /// </summary>
    public static void RunThiefVisitorEvent()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes = new string[1];
        npcSpawnerData.Pathes[0] = "Thief2";
        npcSpawnerData.StartBehaviour = UnityEngine.Random.Range(0, 2) == 0 ? BehaviourController.TreeBehE.RundomRoadVisitor.ToString() : BehaviourController.TreeBehE.RundomVisitor.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.ThiefItem_event.ToString();
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.car_10.ToString());

        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.ImmediatleyAfterSpawn, 20);
        }
    }

    /// <summary>
    /// Three "Punk" NPCs with the coin-flip start tree and BikerFight_visitor as their default, the
    /// same default as the biker visitors.
    /// </summary>
    public static void RunPunkVisitorEvent()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes = new string[3];
        npcSpawnerData.Pathes[0] = "Punk";
        npcSpawnerData.Pathes[1] = "Punk";
        npcSpawnerData.Pathes[2] = "Punk";
        npcSpawnerData.StartBehaviour = UnityEngine.Random.Range(0, 2) == 0 ? BehaviourController.TreeBehE.RundomRoadVisitor.ToString() : BehaviourController.TreeBehE.RundomVisitor.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.BikerFight_visitor.ToString();
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.car_10.ToString());

        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.ImmediatleyAfterSpawn, 20);
        }
    }

    /// <summary>
    /// Four female NPCs from a cadillac_1, starting on FemaleRundomVisitor and then falling back to
    /// LoverClasic.
    /// </summary>
    public static void RunPositiveGirlsEvent()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes = new string[4];
        npcSpawnerData.Pathes[0] = "Model1";
        npcSpawnerData.Pathes[1] = "Nude2";
        npcSpawnerData.Pathes[2] = "Nude1";
        npcSpawnerData.Pathes[3] = "Nude2";
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.FemaleRundomVisitor.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.LoverClasic.ToString();
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.cadillac_1.ToString());

        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.ImmediatleyAfterSpawn, 20);
        }
    }

    /// <summary>
    /// Two special agent NPCs with the coin-flip start tree and DrunkRichy_vitor as their default,
    /// in a cadillac_1.
    /// </summary>
    public static void RunDrunkRichyVisitor()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes = new string[2];
        npcSpawnerData.Pathes[0] = "SpecialAgent1";
        npcSpawnerData.Pathes[1] = "SpecialAgent2";
        npcSpawnerData.StartBehaviour = UnityEngine.Random.Range(0, 2) == 0 ? BehaviourController.TreeBehE.RundomRoadVisitor.ToString() : BehaviourController.TreeBehE.RundomVisitor.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.DrunkRichy_vitor.ToString();
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.cadillac_1.ToString());

        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.ImmediatleyAfterSpawn, 20);
        }
    }

    /// <summary>
    /// Affects NPCs already present instead of spawning: up to the list returned for 20 random NPCs
    /// each get the DislikeEvent status effect.
    /// </summary>
    public static void RunArcusDislikeEvent()
    {
        var npcList = NpcController.GetRandomNpcList(20);

        foreach (var npc in npcList)
        {
            // The sound plays once per NPC inside the loop, so a list of 20 triggers 20 plays, and
            // an empty list plays nothing.
            AudioController.Instance.PlayAudio("dislike");
            StatusEffectController.AddUnique(npc, StatusEffectData.EffectTidE.DislikeEvent);
        }
    }

    /// <summary>
    /// Samples 40 random NPCs but only affects those whose grade is not Common, so the number
    /// touched varies from none up to the list size.
    /// </summary>
    public static void RunArcusDislikeDarkEvent()
    {
        var npcList = NpcController.GetRandomNpcList(40);

        foreach (var npc in npcList)
        {
            // The audio call sits inside the grade check, so only affected NPCs produce the sound.
            if (npc.ParamsData.CurrentGrade != PeopleGradeE.Common)
            {
                AudioController.Instance.PlayAudio("dislike");
                StatusEffectController.AddUnique(npc, StatusEffectData.EffectTidE.DislikeEvent);
            }
        }
    }

    /// <summary>
    /// Four female NPCs, two of them "Chik1", in a cadillac_1 with the immediate drive-out; default
    /// tree ChaseEnterBeh.
    /// </summary>
    public static void RunPositiveVisitorEvent()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes = new string[4];
        npcSpawnerData.Pathes[0] = "Chik1";
        npcSpawnerData.Pathes[1] = "Chik1";
        npcSpawnerData.Pathes[2] = "Chik2";
        npcSpawnerData.Pathes[3] = "Chik3";
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.FemaleRundomVisitor.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.ChaseEnterBeh.ToString();
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.cadillac_1.ToString());

        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.ImmediatleyAfterSpawn, 20);
        }
    }

    /// <summary>
    /// Two "HawaiiMen1" NPCs in a black_limo whose default tree is MakeShowForCommon after the male
    /// visitor start.
    /// </summary>
    public static void RunShowVisitorEvent()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes = new string[2];
        npcSpawnerData.Pathes[0] = "HawaiiMen1";
        npcSpawnerData.Pathes[1] = "HawaiiMen1";
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.MaleRundomVisitor.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.MakeShowForCommon.ToString();
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.black_limo.ToString());

        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.ImmediatleyAfterSpawn, 20);
        }
    }

    /// <summary>
    /// Three "Biker1" NPCs on ArcusFriendBeh in car_10, with no drive-out condition set.
    /// </summary>
    public static void RunArcusFriendsEvent()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes = new string[3];
        npcSpawnerData.Pathes[0] = "Biker1";
        npcSpawnerData.Pathes[1] = "Biker1";
        npcSpawnerData.Pathes[2] = "Biker1";
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.ArcusFriendBeh.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.car_10.ToString());
    }

    /// <summary>
    /// One NPC on its own event tree, driven in by cadillac_1 with no drive-out condition; it
    /// relies on the default Pathes slot.
    /// </summary>
    public static void RunJohnnyDeppEvent()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes[0] = "JohnnyDepp";
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.JohnnyDepp_event.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.cadillac_1.ToString());
    }

    /// <summary>
    /// One fire truck carrying three special "Fireman1" records: the first runs FireEmergency_event
    /// and the other two FireEmergencyHelp_event.
    /// </summary>
    public static void RunFireEmergencyEvent()
    {
        var npcSpawner1 = new NpcSpawnerData();
        npcSpawner1.Pathes[0] = "Fireman1";
        npcSpawner1.StartBehaviour = BehaviourController.TreeBehE.FireEmergency_event.ToString();
        npcSpawner1.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        npcSpawner1.IsSpecial = true;

        var npcSpawner2 = new NpcSpawnerData();
        npcSpawner2.Pathes[0] = "Fireman1";
        npcSpawner2.StartBehaviour = BehaviourController.TreeBehE.FireEmergencyHelp_event.ToString();
        npcSpawner2.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        npcSpawner2.IsSpecial = true;
        var npcSpawner3 = new NpcSpawnerData();
        npcSpawner3.Pathes[0] = "Fireman1";
        npcSpawner3.StartBehaviour = BehaviourController.TreeBehE.FireEmergencyHelp_event.ToString();
        npcSpawner3.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        npcSpawner3.IsSpecial = true;
        // The array literal fixes the order, so the lead firefighter is always the first record.
        NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, new[] { npcSpawner1, npcSpawner2, npcSpawner3 }, GameVehicleE.fireTruck_1.ToString());
    }

    /// <summary>
    /// A celebrity and a photographer arrive together in a black_hummer, each as its own special
    /// record with its own start tree.
    /// </summary>
    public static void RunCelebrityPhotoEvent()
    {
        var npcSpawner1 = new NpcSpawnerData();
        npcSpawner1.Pathes[0] = "NigRap3";
        npcSpawner1.StartBehaviour = BehaviourController.TreeBehE.CelebrityChar_event.ToString();
        npcSpawner1.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        npcSpawner1.IsSpecial = true;
        var npcSpawner2 = new NpcSpawnerData();
        npcSpawner2.Pathes[0] = "Photographer1";
        npcSpawner2.StartBehaviour = BehaviourController.TreeBehE.PhotographerCelebrity_event.ToString();
        npcSpawner2.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        npcSpawner2.IsSpecial = true;
        NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, new[] { npcSpawner1, npcSpawner2 }, GameVehicleE.black_hummer.ToString());
    }

    /// <summary>
    /// Female variant of the celebrity photo event: the celebrity record uses "Chik2" with
    /// CelebrityCharFemale_event and the photographer record is unchanged.
    /// </summary>
    public static void RunCelebrityPhotoFemaleEvent()
    {
        var npcSpawner1 = new NpcSpawnerData();
        npcSpawner1.Pathes[0] = "Chik2";
        npcSpawner1.StartBehaviour = BehaviourController.TreeBehE.CelebrityCharFemale_event.ToString();
        npcSpawner1.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        npcSpawner1.IsSpecial = true;

        var npcSpawner2 = new NpcSpawnerData();
        npcSpawner2.Pathes[0] = "Photographer1";
        npcSpawner2.StartBehaviour = BehaviourController.TreeBehE.PhotographerCelebrity_event.ToString();
        npcSpawner2.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        npcSpawner2.IsSpecial = true;
        NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, new[] { npcSpawner1, npcSpawner2 }, GameVehicleE.black_hummer.ToString());
    }

    /// <summary>
    /// Male variant: the celebrity record uses "StrongMan2" with CelebrityCharMale_event and the
    /// same photographer record.
    /// </summary>
    public static void RunCelebrityPhotoMaleEvent()
    {
        var npcSpawner1 = new NpcSpawnerData();
        npcSpawner1.Pathes[0] = "StrongMan2";
        npcSpawner1.StartBehaviour = BehaviourController.TreeBehE.CelebrityCharMale_event.ToString();
        npcSpawner1.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        npcSpawner1.IsSpecial = true;

        var npcSpawner2 = new NpcSpawnerData();
        npcSpawner2.Pathes[0] = "Photographer1";
        npcSpawner2.StartBehaviour = BehaviourController.TreeBehE.PhotographerCelebrity_event.ToString();
        npcSpawner2.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        npcSpawner2.IsSpecial = true;
        NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, new[] { npcSpawner1, npcSpawner2 }, GameVehicleE.black_hummer.ToString());
    }

    /// <summary>
    /// One special "Merchant" NPC in police_2 on Merchant_event, with the immediate drive-out using
    /// 150.
    /// </summary>
    public static void RunMerchantEvent()
    {
        var npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes[0] = "Merchant";
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.Merchant_event.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        npcSpawnerData.IsSpecial = true;
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.police_2.ToString());

        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.ImmediatleyAfterSpawn, 150);
        }
    }

    /// <summary>
    /// Same as RunMerchantEvent except for the MerchantKeyf_event start tree; reached only through
    /// the delayed task in RunKeyfEvent.
    /// </summary>
    public static void RunMerchantKeyfEvent()
    {
        var npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes[0] = "Merchant";
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.MerchantKeyf_event.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        npcSpawnerData.IsSpecial = true;
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.police_2.ToString());

        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.ImmediatleyAfterSpawn, 150);
        }
    }

    /// <summary>
    /// Runs a crowd drive-in now and registers two more steps with FrameCreator: the merchant at
    /// 300 and a second crowd at 450.
    /// </summary>
    public static void RunKeyfEvent()
    {
        RunDriveInKeyfEvent();
        // Both delayed tasks are registered in this same call with their own delay values, so the
        // merchant task carries the smaller delay and the second crowd the larger one.
        FrameCreator.AddDelayedTask(RunMerchantKeyfEvent, 300);
        FrameCreator.AddDelayedTask(RunDriveInKeyfEvent, 450);
    }

    /// <summary>
    /// Starts nothing immediately; it only registers a thief arrival at 300 and a fire emergency at
    /// 800 with FrameCreator.
    /// </summary>
    public static void RunSetThiefEvent()
    {
        FrameCreator.AddDelayedTask(RunThiefEvent, 300);
        FrameCreator.AddDelayedTask(RunFireEmergencyEvent, 800);
    }

    /// <summary>
    /// Registers a crowd drive-in at 200 and a biker fight at 800; like RunSetThiefEvent, nothing
    /// spawns during this call.
    /// </summary>
    public static void RunMarenaEvent()
    {
        FrameCreator.AddDelayedTask(RunDriveInKeyfEvent, 200);
        FrameCreator.AddDelayedTask(RunBikerFightEvent, 800);
    }

    /// <summary>
    /// Two special "StrongMan2" guards on PartyGuard_event in a black_hummer, with the immediate
    /// drive-out using 150.
    /// </summary>
    public static void RunPartyGuardsEvent()
    {
        var npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes = new string[2];
        npcSpawnerData.Pathes[0] = "StrongMan2";
        npcSpawnerData.Pathes[1] = "StrongMan2";
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.PartyGuard_event.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        npcSpawnerData.IsSpecial = true;
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.black_hummer.ToString());

        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.ImmediatleyAfterSpawn, 150);
        }
    }

    /// <summary>
    /// Two "Guy5" NPCs on RichGuy_event in a black_limo; no drive-out condition is set.
    /// </summary>
    public static void RunRichGuyEvent()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes= new string[2];
        npcSpawnerData.Pathes[0] = "Guy5";
        npcSpawnerData.Pathes[1] = "Guy5";
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.RichGuy_event.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.black_limo.ToString());
    }

    /// <summary>
    /// One "GentelMan1" NPC on FBIBribe_event in a black_limo; RunImigrationBribeEvent differs from
    /// it only in the start tree.
    /// </summary>
    public static void RunFBIBribeEvent()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes = new string[1];
        npcSpawnerData.Pathes[0] = "GentelMan1";
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.FBIBribe_event.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.black_limo.ToString());
    }

    /// <summary>
    /// Same record and vehicle as RunFBIBribeEvent, with ImigrationBribe_event as the start tree.
    /// </summary>
    public static void RunImigrationBribeEvent()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes = new string[1];
        npcSpawnerData.Pathes[0] = "GentelMan1";
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.ImigrationBribe_event.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.black_limo.ToString());
    }

    /// <summary>
    /// One "Chik2" NPC on DrunkGirl_event in a black_limo, with no drive-out condition.
    /// </summary>
    public static void RunDrunkGirlEvent()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes = new string[1];
        npcSpawnerData.Pathes[0] = "Chik2";
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.DrunkGirl_event.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.black_limo.ToString());
    }

    /// <summary>
    /// One "Tagil" NPC on CrazyGuy_event in car_10, leaving right after spawn with 20.
    /// </summary>
    public static void RunCrazyGuyEvent()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes = new string[1];
        npcSpawnerData.Pathes[0] = "Tagil";
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.CrazyGuy_event.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.car_10.ToString());

        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.ImmediatleyAfterSpawn, 20);
        }
    }

    /// <summary>
    /// Each ComeIn handler below drives in exactly one NPC with DefaultForAllBeh as fallback and
    /// the immediate drive-out with 20; they differ in path, start tree and vehicle.
    /// </summary>
    public static void RunComeInFemaleEvent()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes = new string[1];
        npcSpawnerData.Pathes[0] = "Model1";
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.ComeInFemale_event.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.cadillac_1.ToString());
        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.ImmediatleyAfterSpawn, 20);
        }
    }

    /// <summary>
    /// Fighter variant: "Biker1" in car_10 on ComeInFighter_event.
    /// </summary>
    public static void RunComeInFighterEvent()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes = new string[1];
        npcSpawnerData.Pathes[0] = "Biker1";
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.ComeInFighter_event.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.car_10.ToString());
        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.ImmediatleyAfterSpawn, 20);
        }
    }

    /// <summary>
    /// Male variant: "Guy5" in a black_hummer on ComeInMale_event.
    /// </summary>
    public static void RunComeInMaleEvent()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes = new string[1];
        npcSpawnerData.Pathes[0] = "Guy5";
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.ComeInMale_event.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.black_hummer.ToString());
        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.ImmediatleyAfterSpawn, 20);
        }
    }

    /// <summary>
    /// One "Cop" in police_1 on CallPolice_event, using the same immediate drive-out as the ComeIn
    /// handlers.
    /// </summary>
    public static void RunCallPoliceEvent()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes = new string[1];
        npcSpawnerData.Pathes[0] = "Cop";
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.CallPolice_event.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.police_1.ToString());
        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.ImmediatleyAfterSpawn, 20);
        }
    }

    /// <summary>
    /// Neighbour variant: "Guy2" in car_7 on ComeInNeighbour_event.
    /// </summary>
    public static void RunComeInNeighbourEvent()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes = new string[1];
        npcSpawnerData.Pathes[0] = "Guy2";
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.ComeInNeighbour_event.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.car_7.ToString());
        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.ImmediatleyAfterSpawn, 20);
        }
    }

    /// <summary>
    /// Spawns nothing; it finds an existing NPC by cached name and restarts it on the
    /// GoodCoctails_event tree.
    /// </summary>
    public static void RunGoodCoctailEvent()
    {
        // List.Find returns the first match in list order, so with several matching waiters only
        // the first is affected; a waiter with this exact name must be present, since the result
        // is used without a check.
        var npc = NpcController.GetNpcList().Find(e => e.NameCache == "Waiter(Clone)");
        Assets.Scripts.Npc.BehaviourController.LoadAndRunTree(npc.BaseAiComp, Assets.Scripts.Npc.BehaviourController.TreeBehE.GoodCoctails_event);
    }

    /// <summary>
    /// Same lookup as RunGoodCoctailEvent, loading BadCoctails_event instead.
    /// </summary>
    public static void RunBadCoctailEvent()
    {
        var npc = NpcController.GetNpcList().Find(e => e.NameCache == "Waiter(Clone)");
        Assets.Scripts.Npc.BehaviourController.LoadAndRunTree(npc.BaseAiComp, Assets.Scripts.Npc.BehaviourController.TreeBehE.BadCoctails_event);
    }

    /// <summary>
    /// Geek variant of the ComeIn handlers: "MonsterHigh1" in car_7 on ComeInGeek_event.
    /// </summary>
    public static void RunComeInGeekEvent()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes = new string[1];
        npcSpawnerData.Pathes[0] = "MonsterHigh1";
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.ComeInGeek_event.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.car_7.ToString());
        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.ImmediatleyAfterSpawn, 20);
        }
    }

    /// <summary>
    /// One black_limo carries two records: a special driver whose persons data is rewritten, and
    /// six ordinary passengers.
    /// </summary>
    public static void RunTaxiDriverEvent()
    {
        // Record 0 is the driver and record 1 the passengers; both slots are filled before the
        // drive-in.
        NpcSpawnerData[] npcSpawnerDatas = new NpcSpawnerData[2];

        var npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes[0] = "TaxiDriver1";
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.DefaultForPersonBeh.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForPersonBeh.ToString();
        npcSpawnerData.RewritePersonsData = true;
        npcSpawnerData.IsSpecial = true;
        npcSpawnerDatas[0] = npcSpawnerData;

        var npcSpawnerData2 = new NpcSpawnerData();
        // passangerCount sets the array length, so adding a passenger means raising it as well as
        // writing the new slot.
        int passangerCount = 6;
        npcSpawnerData2.Pathes = new string[passangerCount];
        npcSpawnerData2.Pathes[0] = "Guy1";
        npcSpawnerData2.Pathes[1] = "Guy2";
        npcSpawnerData2.Pathes[2] = "Guy3";
        npcSpawnerData2.Pathes[3] = "Chik1";
        npcSpawnerData2.Pathes[4] = "Chik2";
        npcSpawnerData2.Pathes[5] = "Chik3";
        npcSpawnerData2.StartBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        npcSpawnerData2.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        // The passengers are explicitly neither special nor rewritten, unlike the driver record.
        npcSpawnerData2.IsSpecial = false;
        npcSpawnerData2.RewritePersonsData = false;

        npcSpawnerDatas[1] = npcSpawnerData2;

        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerDatas, GameVehicleE.black_limo.ToString());
        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.ImmediatleyAfterSpawn, 150);
        }
    }

    /// <summary>
    /// Four ordinary passengers in a white_limo on DefaultForAllBeh for both trees, then an info
    /// window with the title "Crowd From Limo".
    /// </summary>
    public static void RunDriveInLimoEvent()
    {
        var npcSpawnerData = new NpcSpawnerData();
        int passangerCount = 4;
        npcSpawnerData.Pathes = new string[passangerCount];
        npcSpawnerData.Pathes[0] = "Guy1";
        npcSpawnerData.Pathes[1] = "Guy2";
        npcSpawnerData.Pathes[2] = "Chik1";
        npcSpawnerData.Pathes[3] = "Chik2";
        npcSpawnerData.IsSpecial = false;
        npcSpawnerData.RewritePersonsData = false;

        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();

        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.white_limo.ToString());

        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.ImmediatleyAfterSpawn, 150);
        }

        // The window is shown only when WindowsController has a TriggerEventWindow; without one
        // the crowd still arrives silently.
        if (WindowsController.Instance.TriggerEventWindow != null)
        {
            WindowsController.Instance.TriggerEventWindow.StartEventWindow(TriggerEventWindow.EventType.Info, null, "Crowd From Limo");
        }
    }

    /// <summary>
    /// Ten ordinary passengers in a white_limo starting on ChaseEnterBeh; RunKeyfEvent and
    /// RunMarenaEvent reuse this crowd.
    /// </summary>
    public static void RunDriveInKeyfEvent()
    {
        var npcSpawnerData = new NpcSpawnerData();
        // Sets the array length to 10, matching the ten writes to slots 0 to 9 below.
        int passangerCount = 10;
        npcSpawnerData.Pathes = new string[passangerCount];
        npcSpawnerData.Pathes[0] = "Guy1";
        npcSpawnerData.Pathes[1] = "Guy2";
        npcSpawnerData.Pathes[2] = "Chik1";
        npcSpawnerData.Pathes[3] = "Chik2";
        npcSpawnerData.Pathes[4] = "Chik1";
        npcSpawnerData.Pathes[5] = "Guy1";
        npcSpawnerData.Pathes[6] = "Guy2";
        npcSpawnerData.Pathes[7] = "Chik1";
        npcSpawnerData.Pathes[8] = "Chik2";
        npcSpawnerData.Pathes[9] = "Chik1";
        npcSpawnerData.IsSpecial = false;
        npcSpawnerData.RewritePersonsData = false;

        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.ChaseEnterBeh.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();

        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.white_limo.ToString());

        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.ImmediatleyAfterSpawn, 150);
        }
    }

    /// <summary>
    /// One "Cop" in police_1 on DariusEventCops; the vehicle is held but no drive-out condition is
    /// set.
    /// </summary>
    public static void RunDariusEvent()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes[0] = "Cop";
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.DariusEventCops.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.police_1.ToString());
    }

    /// <summary>
    /// Same as RunDariusEvent with JokerEventCops as the start tree.
    /// </summary>
    public static void RunJokerEvent()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes[0] = "Cop";
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.JokerEventCops.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.police_1.ToString());
    }

    /// <summary>
    /// May post a feed notification naming an idle ordinary NPC, then always drives in four SWAT
    /// records in police_4.
    /// </summary>
    public static void RunSwatMerchantEvent()
    {
        var listFeedUIWindow = new List<FeedUIWindow.ConditionTypeE>();
        // Range(0, 101) with ints yields 0 to 100, so the notification branch below fires for 10
        // of the 101 values.
        var randVal = UnityEngine.Random.Range(0, 101);

        if (randVal < 10)
        {
            // The suffix is 0, 1 or 2, picking one of three conversation names built on
            // "CopsCrowd_event".
            var convName = "CopsCrowd_event" + UnityEngine.Random.Range(0, 3);
            // Takes the first NPC that is neither special nor in process; if none qualifies the
            // notification is skipped but the SWAT drive-in still follows.
            var npc = NpcController.GetNpcList().Find(e => e.StatusData.IsSpecial == false && e.StatusData.IsProcess == false);

            if (npc != null)
            {
                var text = npc.NameCache;
                var cloneName = "(Clone)";
                var match = text;
                // Unity appends "(Clone)" to instantiated object names, and this strips it for
                // display: "Guy1(Clone)" gives index 4 and becomes "Guy1".
                var index = text.IndexOf(cloneName);
                // Only a positive index is cut, so a name without the suffix (index -1) or one
                // starting with it (index 0) is shown unchanged.
                if (index > 0)
                    match = text.Remove(index, cloneName.Length);
                // Passes an empty condition list together with the cleaned name and the chosen
                // conversation name.
                WindowsController.Instance.FeedUIWindow.AddNotification(listFeedUIWindow, match, false, convName);
            }
        }

        // Four records, each allocated in the loop before its slot-0 path is written.
        var npcSpawnerData = new NpcSpawnerData[4];

        for (int i = 0; i < 4; i++)
        {
            npcSpawnerData[i] = new NpcSpawnerData();
            // The first record runs MerchantEventCops and the remaining three run
            // SwatMerchant_event; every record uses "Swat1".
            if (i == 0)
            {
                npcSpawnerData[i].Pathes[0] = "Swat1";
                npcSpawnerData[i].StartBehaviour = BehaviourController.TreeBehE.MerchantEventCops.ToString();
                npcSpawnerData[i].DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
            }
            else
            {
                npcSpawnerData[i].Pathes[0] = "Swat1";
                npcSpawnerData[i].StartBehaviour = BehaviourController.TreeBehE.SwatMerchant_event.ToString();
                npcSpawnerData[i].DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
            }
        }

        NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.police_4.ToString());
    }

    /// <summary>
    /// One "Cop" in police_1 on CopSuspect_event, with no drive-out condition.
    /// </summary>
    public static void RunCopSuspectionEvent()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes[0] = "Cop";
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.CopSuspect_event.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.police_1.ToString());
    }

    /// <summary>
    /// Same 10-in-101 notification roll as RunSwatMerchantEvent with "LoversQuotes" conversations,
    /// then two records in a violet_hummer.
    /// </summary>
    public static void RunLoversEvent()
    {
        var listFeedUIWindow = new List<FeedUIWindow.ConditionTypeE>();
        var randVal = UnityEngine.Random.Range(0, 101);

        if (randVal < 10)
        {
            var convName = "LoversQuotes" + UnityEngine.Random.Range(0, 3);
            var npc = NpcController.GetNpcList().Find(e => e.StatusData.IsSpecial == false && e.StatusData.IsProcess == false);

            // Unlike RunSwatMerchantEvent, a failed lookup returns from the method, so when the
            // roll hits and no idle NPC exists the lovers vehicle is not driven in at all.
            if (npc == null)
            {
                return;
            }

            var text = npc.NameCache;
            var cloneName = "(Clone)";
            var match = text;
            var index = text.IndexOf(cloneName);
            if (index > 0)
                match = text.Remove(index, cloneName.Length);
            WindowsController.Instance.FeedUIWindow.AddNotification(listFeedUIWindow, match, false, convName);
        }

        // Two "CopPsychedelic" records on LoverChar_event, falling back to DefaultForPersonBeh
        // rather than DefaultForAllBeh.
        var npcSpawnerData = new NpcSpawnerData[2];

        for (int i = 0; i < 2; i++)
        {
            npcSpawnerData[i] = new NpcSpawnerData();
            npcSpawnerData[i].Pathes[0] = "CopPsychedelic";
            npcSpawnerData[i].StartBehaviour = BehaviourController.TreeBehE.LoverChar_event.ToString();
            npcSpawnerData[i].DefaultBehaviour = BehaviourController.TreeBehE.DefaultForPersonBeh.ToString();
        }

        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.violet_hummer.ToString());

        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.ImmediatleyAfterSpawn, 150);
        }
    }

    /// <summary>
    /// One "Tagil" NPC on StinkGuy_event with rewritten persons data in car_7, leaving right after
    /// spawn with 150.
    /// </summary>
    public static void RunStinkGuyEvent()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes[0] = "Tagil";
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.StinkGuy_event.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        npcSpawnerData.RewritePersonsData = true;
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.car_7.ToString());

        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.ImmediatleyAfterSpawn, 150);
        }
    }

    /// <summary>
    /// Configured exactly like RunStinkGuyEvent, same path, trees, vehicle and drive-out, so a
    /// change to one has to be repeated in the other to keep them alike.
    /// </summary>
    public static void RunKeyfHaterEvent()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes[0] = "Tagil";
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.StinkGuy_event.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        npcSpawnerData.RewritePersonsData = true;
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.car_7.ToString());

        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.ImmediatleyAfterSpawn, 150);
        }
    }

    /// <summary>
    /// Three "Guy5" NPCs on DrunkRichy_event in a black_limo; no drive-out condition is set.
    /// </summary>
    public static void RunDrunkRichyEvent()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes = new string[3];
        npcSpawnerData.Pathes[0] = "Guy5";
        npcSpawnerData.Pathes[1] = "Guy5";
        npcSpawnerData.Pathes[2] = "Guy5";
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.DrunkRichy_event.ToString();

        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.black_limo.ToString());
    }

    /// <summary>
    /// Three "ArnoldNude" NPCs on NudeFun_event in a white_limo; no drive-out condition is set.
    /// </summary>
    public static void RunNudeAndFunEvent()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes = new string[3];
        npcSpawnerData.Pathes[0] = "ArnoldNude";
        npcSpawnerData.Pathes[1] = "ArnoldNude";
        npcSpawnerData.Pathes[2] = "ArnoldNude";
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.NudeFun_event.ToString();

        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.white_limo.ToString());
    }

    /// <summary>
    /// One "GentelMan1" NPC on StayAloneRich_event in a black_hummer; RunForeverAloneRichEvent
    /// differs only in the start tree.
    /// </summary>
    public static void RunStayAloneRichEvent()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes[0] = "GentelMan1";
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.StayAloneRich_event.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.black_hummer.ToString());
    }

    /// <summary>
    /// Same record and vehicle as RunStayAloneRichEvent, starting on ForeverAloneRich_event.
    /// </summary>
    public static void RunForeverAloneRichEvent()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes[0] = "GentelMan1";
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.ForeverAloneRich_event.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.black_hummer.ToString());
    }

    /// <summary>
    /// One "Gentelman2" NPC on TakeAwayCrowd_event in a black_hummer; RunTakeAwayPerson differs
    /// only in the start tree.
    /// </summary>
    public static void RunTakeAwayCrowdEvent()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes[0] = "Gentelman2";
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.TakeAwayCrowd_event.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.black_hummer.ToString());
    }

    /// <summary>
    /// Same as RunTakeAwayCrowdEvent with TakeAwayPerson_event as the start tree.
    /// </summary>
    public static void RunTakeAwayPerson()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes[0] = "Gentelman2";
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.TakeAwayPerson_event.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.black_hummer.ToString());
    }

    /// <summary>
    /// One "Thief1" NPC on ThiefItem_event in car_7; RunThiefVisitorEvent gives its NPC the same
    /// tree as a default.
    /// </summary>
    public static void RunThiefItemEvent()
    {
        NpcSpawnerData npcSpawnerData = new NpcSpawnerData();
        npcSpawnerData.Pathes[0] = "Thief1";
        npcSpawnerData.StartBehaviour = BehaviourController.TreeBehE.ThiefItem_event.ToString();
        npcSpawnerData.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE.NpcVehicleTemplate3, npcSpawnerData, GameVehicleE.car_7.ToString());
    }


    #endregion

    #region Zone Triggers

    /// <summary>
    /// Advances the tutorial markers after the first kill: hides the first arrow and turns on two
    /// children of the third.
    /// </summary>
    private static void TutorialFirstKill()
    {
        // GameObject.Find only returns active objects, so an arrow already hidden is skipped
        // rather than failing.
        var mark1 = GameObject.Find("TutorialArrow1");

        if (mark1 != null)
        {
            mark1.SetActive(false);
        }

        // If RunTutorialUseTrap has already hidden this arrow, Find misses it and its children are
        // never shown, so the two tutorial triggers have to fire in this order.
        var mark3 = GameObject.Find("TutorialArrow3");

        if (mark3 != null)
        {
            // The "Active" and "InfoSign" children are used without a null check, so the third
            // arrow must contain both.
            var active = GOManager.GetChildByName(mark3, "Active");
            active.SetActive(true);

            var infoSign = GOManager.GetChildByName(mark3, "InfoSign");
            infoSign.SetActive(true);
        }
    }

    /// <summary>
    /// Next tutorial step: hides the third arrow and shows the "Active" child of the fourth.
    /// </summary>
    private static void TutorialUseTrap()
    {
        var mark3 = GameObject.Find("TutorialArrow3");

        if (mark3 != null)
        {
            // Deactivating the third arrow also hides the children RunTutorialFirstKill turned on,
            // since they live under it.
            mark3.SetActive(false);
        }

        var mark4 = GameObject.Find("TutorialArrow4");

        if (mark4 != null)
        {
            // The fourth arrow must have an "Active" child, as the lookup result is used directly.
            var active = GOManager.GetChildByName(mark4, "Active");
            active.SetActive(true);
        }
    }
    #endregion
}
