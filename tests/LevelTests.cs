using App.View;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Item;
using Assets.Scripts.Npc;
using Assets.Scripts.SceneObjects;
using Assets.Scripts.Workshop.LevelManagement;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The "test2" scene: EnterPoint -> PartyData.Load -> BrisaZo.Init loads the level. The level
    // prefab is a blank placeholder, so each test puts in the spawners and objects a job needs
    // through the game's own creators, as the level prefab would hold them.
    public class LevelTests : EngineTest
    {
        // A character from a spawner of the level. Its clip is on the characters' layer (9) with a
        // collider deep across the depth layers, as the character prefabs have it.
        internal static NpcBase Spawn(string path, Vector3 pos, NpcAiController.NpcAiTypeE type = NpcAiController.NpcAiTypeE.Normal)
        {
            var data = new NpcSpawnerData();
            data.Pathes[0] = path;
            data.DefaultBehaviour = BehaviourController.TreeBehE.DefaultForAllBeh.ToString();
            data.Position = pos;
            SpawnerNpc spawner = SpawnerController.CreateNpcSpawner(data);
            spawner.SpawnArea = Vector2.zero;
            spawner.NpcAiType = type;
            NpcBase npc = spawner.ActivateSpawn()[0];
            npc.GetNpcCompsData().Clip.layer = 9;
            npc.GetNpcCompsData().BoxColliders.size = new Vector3(8f, 8f, 400f);
            return npc;
        }

        static Vector3 Pos(NpcBase npc) { return npc.GetNpcCompsData().Clip.transform.position; }

        static void Press(KeyCode key)
        {
            Input.SetKey(key, true);
            EngineLoop.RunFrame();
            Input.SetKey(key, false);
            EngineLoop.RunFrames(3);
        }

        // An object of the level; its clip on the objects' layer (8) with a deep collider, as the
        // object prefabs have it.
        static UObjectBase CreateObject(string path, UObjectBase.ObjectAiTypeE type, Vector3 pos)
        {
            UObjectBase obj = UObjectsController.CreateUObj(pos, path, type, ItemTemplate.ItemTidE.no, ItemTemplate.ItemTidE.no, false, 0f, null);
            obj.Clip.layer = 8;
            obj.Clip.GetComponent<BoxCollider>().size = new Vector3(8f, 8f, 400f);
            return obj;
        }

        static void StartThroughMainMenu()
        {
            StartScene("MainMenu");
            StartScene("test2");
        }

        [Fact]
        public void LevelLoadsAndRestartGoesThroughTheMenu()
        {
            // The fade that reload and quit run under is set up by the main menu, the game's
            // first scene, as the player would have come through it.
            StartThroughMainMenu();
            Assert.True(EnterPoint.appIsInit);
            Assert.NotEqual(LevelManager.Levels.Random, LevelManager.Level);
            Assert.Equal("Level", GameController.Instance.LevelContainer.name);
            Assert.NotNull(GameController.Instance.NpcContainer);
            NpcBase visitor = Spawn("Visitor", Vector3.zero);
            Assert.Contains(visitor, NpcController.GetNpcList());

            // With the pause screen set up, a restart goes through the main menu, which opens the
            // game again: the level's characters and spawners are gone, the new level runs.
            GameController.Instance.ReloadLevel(false);
            EngineLoop.RunFrames(200);
            Assert.Equal("MainMenu", EngineLoop.LoadedScene);
            Assert.Empty(NpcController.GetNpcList());
            Assert.Null(visitor.GetNpcCompsData().Clip);
            Assert.True(Gui.GameScrn.IsCompleteLoadContent());
        }

        [Fact]
        public void QuitLevelLeavesForTheMap()
        {
            StartThroughMainMenu();
            Spawn("Visitor", Vector3.zero);
            GameController.Instance.QuitLevel(Assets.Scripts.Core.BrisaZoMainMenu.BrisaZoAction.OpenMap);
            EngineLoop.RunFrames(60);
            Assert.Equal("WorldMapRes", EngineLoop.LoadedScene);
            Assert.Empty(NpcController.GetNpcList());
        }

        [Fact]
        public void PlayerWalksOnArrowKeysAndTheDoorBesideHimOpens()
        {
            StartScene("test2");
            NpcBase player = Spawn("Player", Vector3.zero, NpcAiController.NpcAiTypeE.Player);
            Assert.Same(player, NpcController.GetPlayer());
            Assert.IsType<Assets.Scripts.Char.CharLogic>(player.BaseAiComp);

            Vector3 start = Pos(player);
            Input.SetKey(KeyCode.RightArrow, true);
            EngineLoop.RunFrames(30);
            Input.SetKey(KeyCode.RightArrow, false);
            EngineLoop.RunFrames(2);
            Assert.True(Pos(player).x > start.x + 10f);
            Assert.Equal(start.y, Pos(player).y, 3);

            // A door opens by itself for the player beside it; a door far away stays shut.
            UObjectBase door = CreateObject("Door", UObjectBase.ObjectAiTypeE.DoorsNormal, Pos(player) + new Vector3(0f, 5f, 0f));
            UObjectBase farDoor = CreateObject("Door", UObjectBase.ObjectAiTypeE.DoorsNormal, Pos(player) + new Vector3(0f, 300f, 0f));
            EngineLoop.RunFrames(30);
            Assert.False(door.Clip.GetComponent<BoxCollider>().enabled);
            Assert.True(farDoor.Clip.GetComponent<BoxCollider>().enabled);

            // Once he has walked away it shuts again.
            Input.SetKey(KeyCode.LeftArrow, true);
            EngineLoop.RunFrames(90);
            Input.SetKey(KeyCode.LeftArrow, false);
            EngineLoop.RunFrames(30);
            Assert.True(door.Clip.GetComponent<BoxCollider>().enabled);
        }

        // A spawner of the level that holds several props (its Pathes) makes one of each.
        [Fact]
        public void SpawnerOfSeveralPropsMakesEachOfThem()
        {
            StartScene("test2");
            var spawner = new GameObject("Props").AddComponent<SpawnerObject>();
            spawner.Pathes = new[] { "Speaker", "Sofa" };
            spawner.AiType = UObjectBase.ObjectAiTypeE.Decor;
            spawner.SpawnArea = Vector2.zero;
            var made = spawner.ActivateSpawnCycle();
            Assert.Equal("Speaker", made[0].Clip.name);
            Assert.Equal("Sofa", made[1].Clip.name);
        }

        [Fact]
        public void PizzaItemPutsDownItsTrapOnceThenHasNoUsesLeft()
        {
            StartScene("test2");
            NpcBase player = Spawn("Player", Vector3.zero, NpcAiController.NpcAiTypeE.Player);
            player.GetInventory().AddItem(ItemTemplate.ItemTidE.Pizza);
            Assert.True(player.GetInventory().AvailableItem(ItemTemplate.ItemTidE.Pizza));

            Press(KeyCode.F);
            Assert.Single(UObjectsController.GetList(), o => o.Clip != null && o.Clip.name == "PizzaTrap");
            Assert.False(player.GetInventory().AvailableItem(ItemTemplate.ItemTidE.Pizza));

            Press(KeyCode.F);
            Assert.Single(UObjectsController.GetList(), o => o.Clip != null && o.Clip.name == "PizzaTrap");
        }

        [Fact]
        public void GunTrapHitsTheVisitorInRangeOnly()
        {
            StartScene("test2");
            NpcBase near = Spawn("Visitor", new Vector3(200f, 200f, 0f));
            NpcBase far = Spawn("Visitor", new Vector3(400f, 200f, 0f));
            UObjectBase gun = CreateObject("Gun", UObjectBase.ObjectAiTypeE.InflictDamageInstant, Pos(near) + new Vector3(10f, 0f, 0f));
            gun.Use();
            Assert.True(near.StatusData.IsStuned || near.StatusData.IsDead);
            Assert.False(far.StatusData.IsStuned || far.StatusData.IsDead);

            // A second gun with no one in range hits nobody.
            UObjectBase emptyGun = CreateObject("Gun", UObjectBase.ObjectAiTypeE.InflictDamageInstant, new Vector3(-500f, -500f, 0f));
            emptyGun.Use();
            Assert.False(far.StatusData.IsStuned || far.StatusData.IsDead);
            Assert.True(emptyGun.IsUsed);
        }

        [Fact]
        public void WitnessOfABodyCallsThePoliceAndTheCarBringsACop()
        {
            StartScene("test2");
            // The level's police car route: a vehicle spawner under Spawners with one waypoint.
            GameObject spawners = GameObject.Find("AssetRoot/Level/Spawners");
            var carSpawner = new GameObject("PoliceCar").AddComponent<SpawnerNpcVehicle>();
            carSpawner.transform.parent = spawners.transform;
            carSpawner.npcVehicleAiSubType.Add(NpcVehicleBaseAi.VehicleAiSubTypeE.Police);
            var waypoint = new GameObject("Waypoint").AddComponent<NpcVehicleWaypoint>();
            waypoint.StartPoint = new GameObject("Start") { transform = { position = new Vector3(300f, 0f, 0f) } };
            waypoint.ArrivalPoint = new GameObject("Arrival") { transform = { position = new Vector3(100f, 0f, 0f) } };
            waypoint.LeavePoint = new GameObject("Leave") { transform = { position = new Vector3(400f, 0f, 0f) } };
            carSpawner.VehicleWaypointList.Add(waypoint);
            SpawnerController.RefreshSpawnList();
            SpawnerController.LaunchVechilesSpawners();

            Spawn("Player", new Vector3(0f, -200f, 0f), NpcAiController.NpcAiTypeE.Player);
            NpcBase witness = Spawn("Visitor", Vector3.zero);
            NpcBase body = Spawn("Visitor", new Vector3(8f, 0f, 0f));
            NpcController.KillNpc(body);

            witness.BaseAiComp.SearchBody();
            Assert.True(witness.StatusData.IsCallingCops);
            Assert.True(body.StatusData.IsReportedToCops);
            Assert.Contains(body, witness.StatusData.SpotedBodyList);

            // What the calling tree ends with.
            witness.BaseAiComp.CallCopAct();
            Assert.False(witness.StatusData.IsCallingCops);
            Assert.Contains(body, GameController.Instance.GetInvestigationBodyList());
            Assert.True(NpcVehicleController.Instance.CheckIfPoliceIsOnTheWay());
            Assert.Null(NpcController.GetCop());

            EngineLoop.RunFrames(120);
            Assert.False(NpcVehicleController.Instance.CheckIfPoliceIsOnTheWay());
            Assert.NotNull(NpcController.GetCop());
        }

        // The level runs on the main menu's game screen; Escape there pauses, Escape again resumes.
        [Fact]
        public void EscapeInTheRunningLevelPausesAndEscapeResumes()
        {
            Assets.Scripts.Core.BrisaZoMainMenu.brisaZoAction = Assets.Scripts.Core.BrisaZoMainMenu.BrisaZoAction.OpenGame;
            StartScene("MainMenu", 200);
            Press(KeyCode.Escape);
            Assert.True(GameController.Instance.Paused);
            Assert.True(Gui.GamePauseScrn.IsShow());
            Assert.Equal(0f, Time.timeScale);
            Press(KeyCode.Escape);
            Assert.Equal(1f, Time.timeScale);
            Assert.False(GameController.Instance.Paused);
            Assert.False(Gui.GamePauseScrn.IsShow());
        }

        // R beside a body: the player's pick-up clip runs to its end (the body's own clip starts on
        // its event), then the body hangs under the player's face and goes where he goes. R again
        // with no hiding place near lays it down; beside a hiding place it hides it there.
        [Fact]
        public void PlayerPicksUpABodyCarriesItAndLaysItDownOrHidesIt()
        {
            StartScene("test2");
            NpcBase player = Spawn("Player", Vector3.zero, NpcAiController.NpcAiTypeE.Player);
            NpcBase body = Spawn("Visitor", new Vector3(8f, 0f, 0f));
            NpcController.KillNpc(body);
            EngineLoop.RunFrames(30);
            Assert.True(body.StatusData.ShowPickSign);

            Press(KeyCode.R);
            Assert.Null(player.StatusData.CarriedBody);
            EngineLoop.RunFrames(20);
            Assert.Same(body, player.StatusData.CarriedBody);
            Assert.Same(player, body.StatusData.CarryingNpc);

            Input.SetKey(KeyCode.RightArrow, true);
            EngineLoop.RunFrames(30);
            Input.SetKey(KeyCode.RightArrow, false);
            Assert.True(Pos(player).x > 10f);
            Assert.Equal(Pos(player).x, Pos(body).x, 3);

            Press(KeyCode.R);
            EngineLoop.RunFrames(20);
            Assert.Null(player.StatusData.CarriedBody);
            Assert.Null(body.StatusData.CarryingNpc);
            Assert.False(body.StatusData.IsCovered);

            // Beside a hiding place, R lays the carried body into it, hidden.
            UObjectBase hide = CreateObject("Bin", UObjectBase.ObjectAiTypeE.HideBody, Pos(player) + new Vector3(4f, 0f, 0f));
            hide.IsEquipment = true;
            hide.UpdatePlayerItemData();
            Press(KeyCode.R);
            EngineLoop.RunFrames(20);
            Assert.Same(body, player.StatusData.CarriedBody);
            Assert.True(hide.IsPlayerInRange);
            Press(KeyCode.R);
            EngineLoop.RunFrames(20);
            Assert.Null(player.StatusData.CarriedBody);
            Assert.True(body.StatusData.IsCovered);
        }

        // E beside a trap the level put down (its item data set up as the game does for objects
        // it places) arms it; the visitor standing in it dies and is hidden, the player and a
        // visitor out of its radius are spared.
        [Fact]
        public void PlayerArmsATrapWithEAndItKillsTheVisitorInIt()
        {
            StartScene("test2");
            NpcBase player = Spawn("Player", Vector3.zero, NpcAiController.NpcAiTypeE.Player);
            NpcBase victim = Spawn("Visitor", new Vector3(22f, 0f, 0f));
            NpcBase other = Spawn("Visitor", new Vector3(76f, 0f, 0f));
            UObjectBase trap = CreateObject("Trap", UObjectBase.ObjectAiTypeE.Trap, new Vector3(16f, 0f, 0f));
            trap.IsEquipment = true;
            trap.UpdatePlayerItemData();
            EngineLoop.RunFrames(30);
            Assert.True(trap.IsPlayerInRange);

            Press(KeyCode.E);
            Assert.True(trap.IsUsed);
            EngineLoop.RunFrames(30);
            Assert.True(victim.StatusData.IsDead);
            Assert.True(victim.StatusData.IsCovered);
            Assert.False(player.StatusData.IsDead);
            Assert.False(other.StatusData.IsDead);
        }

        // E beside a refrigerator uses it on whoever is in it; after its reload time
        // (UObjKillAndHideBodyAi.RELOAD_TIME ticks) it can be used again.
        [Fact]
        public void RefrigeratorIsUsedWithEThenReloadsForTheNextUse()
        {
            StartScene("test2");
            Spawn("Player", Vector3.zero, NpcAiController.NpcAiTypeE.Player);
            UObjectBase fridge = CreateObject("Refrigerator", UObjectBase.ObjectAiTypeE.Refrigerator, new Vector3(16f, 0f, 0f));
            fridge.IsEquipment = true;
            fridge.UpdatePlayerItemData();
            EngineLoop.RunFrames(30);
            Assert.True(fridge.IsPlayerInRange);

            Press(KeyCode.E);
            Assert.True(fridge.IsUsed);
            EngineLoop.RunFrames(200);
            Assert.False(fridge.IsUsed);
        }
    }
}
