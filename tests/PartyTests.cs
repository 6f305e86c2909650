using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.AchievementController;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.Quest;
using Assets.Dialogue_System.TestDialogs;
using Assets.Scripts.Npc;
using Assets.Scripts.Windows.GameOverWindow;
using Assets.Scripts.Windows.ThemeSelectionWindow;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Windows.WinScreenWindow;
using Assets.Scripts.Workshop;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PartyTests : EngineTest
    {
        static GameObject Active(string name)
        {
            return EngineLoop.AllObjects.First(o => o.name == name && o.activeInHierarchy);
        }

        // A new game on the map; a venue picked there opens the planning window on its room
        // (WorldIconController.ChangeLocation), whose steps (room, a theme, crew, marketing) start
        // the party in the party room.
        static void OpenPartyRoom()
        {
            StartScene("MainMenu", 10);
            if (AchievementController.Instance == null) new GameObject("AchievementController").AddComponent<AchievementController>();
            Click("MainMenu(Clone)", "NewGameButton", 60);
            Click("SaveGameSlots(Clone)", "Button0", 100);
            Assert.Equal("WorldMapRes", EngineLoop.LoadedScene);
            PlayerDataController.ChangeCashCnt(1000);
            ThemeSelectionWindow window = WindowsController.Instance.ThemeSelectionWindow;
            window.ChangeLocationBackground(ThemeSelectionWindow.BackgroundTypeE.Home, (int)ThemeSelectionWindow.RoomTypeE.CountryHouse);
            window.ShowInWindow();
            EngineLoop.RunFrames(30);
            Next();
            window.GetThemeChoose().ActivateOnClickTheme();
            for (int k = 0; k < 3; k++) Next();
            Assert.Equal("Workshop1", EngineLoop.LoadedScene);
            // The game's own party tester setting: a short party.
            PlayerDataController.GetTestData().Partyduration = 10;
        }

        static void Click(string window, string button, int frames)
        {
            EngineLoop.AllObjects.First(o => o.name == button && o.activeInHierarchy && o.transform.parent.parent.name == window).SendMessage("OnClick");
            EngineLoop.RunFrames(frames);
        }

        static void Next()
        {
            Active("StartButton").SendMessage("OnClick");
            EngineLoop.RunFrames(60);
        }

        // Start party in the room: the cost is charged and one room energy used, play mode and the
        // timer run; at the timer's end CompleteParty saves the party and a day passes, the win
        // screen shows; its Next goes back to the map.
        [Fact]
        public void PartyRunsFromTheRoomToTheWinScreenAndBackToTheMap()
        {
            OpenPartyRoom();
            Assert.Equal("Workshop1", EngineLoop.LoadedScene);
            int cash = PlayerDataController.GetCashCnt();
            int cost = CalculationController.GetCostParty();
            // The CountryHouse's rent (Room table: cost 100) and no crew.
            Assert.Equal(100, cost);
            RoomChargeData charge = PlayerDataController.Instance.GetChargeData(PartyData.WinScreenData.RoomId);
            float energy = charge.CurrentEnergy;
            DateTime day = PlayerDataController.GetPlayerData().GetPLayerDateTime();

            // With less cash than the cost, a controller's Start (or Action4 held) starts nothing.
            PlayerDataController.ChangeCashCnt(cost - 1 - cash);
            WorkshopLevelLauncher.Instance.PlayClick();
            EngineLoop.RunFrames(60);
            Assert.False(WorkshopLevelLauncher.Instance.isPlayMode);
            Assert.Equal(cost - 1, PlayerDataController.GetCashCnt());
            PlayerDataController.ChangeCashCnt(cash - cost + 1);
            WorkshopLevelLauncher.UpdatePlayButton();

            Active("Play").SendMessage("OnClick");
            EngineLoop.RunFrames(60);
            Assert.True(GameController.Instance.IsWorkshopPlayMode);
            Assert.True(WorkshopLevelLauncher.Instance.isPlayMode);
            Assert.Equal(cash - cost, PlayerDataController.GetCashCnt());
            Assert.True(charge.CurrentEnergy < energy);
            Assert.Contains(WindowsController.Instance.TimerHUDWindow.GetViewPhase(), new[] { Assets.Scripts.Workshop.Windows.WindowBase.ShowPhaseE.ShowIn, Assets.Scripts.Workshop.Windows.WindowBase.ShowPhaseE.Showed });

            for (int k = 0; k < 40 && EngineLoop.LoadedScene == "Workshop1"; k++) EngineLoop.RunFrames(100);
            Assert.Equal("WinTest", EngineLoop.LoadedScene);
            Assert.Single(PlayerDataController.GetPlayerData().GetPrevParties());
            Assert.Equal(day.AddDays(1), PlayerDataController.GetPlayerData().GetPLayerDateTime());

            EngineLoop.RunFrames(200);
            for (int k = 0; k < 3 && EngineLoop.LoadedScene == "WinTest"; k++)
            {
                Active("NextButton").SendMessage("OnClick");
                EngineLoop.RunFrames(100);
            }
            Assert.Equal("WorldMapRes", EngineLoop.LoadedScene);
        }

        // At the start the room's visitor spawner (its layout, LevelsXML/CountryHouse.xml) brings
        // in the invited crowd, cut to 70% in a venue that does not suit the theme, each one a
        // face of the PeopleTmpl table; while the party runs the fun bar brings more.
        [Fact]
        public void PartyStartBringsTheInvitedVisitorsFromTheTables()
        {
            OpenPartyRoom();
            Active("Play").SendMessage("OnClick");
            EngineLoop.RunFrames(60);
            bool good = BallanceData.currentPlaceCompatibilityFunMult == BallanceData.goodPlaceFunMod;
            int invited = (int)(CalculationController.InvitedPeopleCountMod * (good ? 1f : 0.7f));
            Assert.True(invited > 0);
            Assert.Equal(invited, CalculationController.VisitorsCountOnParty);
            List<NpcBase> visitors = NpcController.GetNpcList();
            Assert.Equal(invited, visitors.Count);
            var faces = new[] { PeopleGradeE.Common, PeopleGradeE.Blue, PeopleGradeE.Yellow, PeopleGradeE.Red, PeopleGradeE.Velvet }
                .SelectMany(g => PartyData.GetPeopleTmplList(g)).Select(t => t.face + "(Clone)0").ToList();
            Assert.All(visitors, v => Assert.Contains(v.GetNpcCompsData().Clip.name, faces));
            Assert.All(visitors, v => Assert.True(v.StatusData.IsVisitor));

            EngineLoop.RunFrames(300);
            Assert.True(NpcController.GetNpcCount() > invited + 1);
        }

        // A party that ends with the XP past the next level (Exp table: level 1 at 100): the win
        // screen raises the level; its Next opens the reward cards of that level (DiscoBallTest);
        // the card picked is applied (QuestContoller.ApplyChoosenData: a theme, room or person
        // opened) and any key then goes to the map.
        [Fact]
        public void LevelUpAtThePartysEndShowsTheRewardCardsThenTheMap()
        {
            OpenPartyRoom();
            PlayerDataController.ChangeXP(150);
            PlayToTheWinScreen(0);
            Assert.Equal(1, PlayerDataController.GetPlayerData().GetLevel());
            Assert.Equal(1, PlayerDataController.ObjectsNeedOpen);
            for (int k = 0; k < 3 && EngineLoop.LoadedScene == "WinTest"; k++)
            {
                Active("NextButton").SendMessage("OnClick");
                EngineLoop.RunFrames(100);
            }
            Assert.Equal("DiscoBallTest", EngineLoop.LoadedScene);
            Assert.Equal(0, PlayerDataController.ObjectsNeedOpen);
            PlayerData player = PlayerDataController.GetPlayerData();
            int opened = player.GetAvailThemes().Count + player.GetAvailRoom().Count + player.GetAvailPerson().Count;

            // The title menu's input context outlives the main menu (MenuInputManager), and would
            // take the Return key below; the menu's own leaving does not clear it.
            MenuInputManager.Instance.SetMenuContext(null);
            // The disco ball clip's end event, then a card picked with the keys.
            Active("DiscoBall").GetComponent<DiscoBallEvents>().AnimationFinished();
            Key(KeyCode.RightArrow);
            Key(KeyCode.Return);
            EngineLoop.RunFrames(120);
            Assert.Equal(opened + 1, player.GetAvailThemes().Count + player.GetAvailRoom().Count + player.GetAvailPerson().Count);
            Key(KeyCode.Space);
            EngineLoop.RunFrames(100);
            Assert.Equal("WorldMapRes", EngineLoop.LoadedScene);
        }

        // Play, then the party's timer runs out: CompleteParty loads the win screen.
        static void PlayToTheWinScreen(int frames = 60)
        {
            Active("Play").SendMessage("OnClick");
            EngineLoop.RunFrames(frames);
            ToTheWinScreen();
        }

        // The party runs to its end: the win screen.
        static void ToTheWinScreen()
        {
            for (int k = 0; k < 40 && EngineLoop.LoadedScene == "Workshop1"; k++) EngineLoop.RunFrames(100);
            Assert.Equal("WinTest", EngineLoop.LoadedScene);
            EngineLoop.RunFrames(200);
        }

        static string Text(string window, string label)
        {
            return In(window, label).GetComponent<UILabel>().text;
        }

        // The object of that name inside the window.
        static GameObject In(string window, string name)
        {
            return EngineLoop.AllObjects.First(o => o.name == name && Within(o.transform, window));
        }

        static bool Within(Transform t, string window)
        {
            return t != null && (t.name == window || Within(t.parent, window));
        }

        static bool IsShown(Assets.Scripts.Workshop.Windows.WindowBase window)
        {
            return window.GetViewPhase() == Assets.Scripts.Workshop.Windows.WindowBase.ShowPhaseE.ShowIn || window.GetViewPhase() == Assets.Scripts.Workshop.Windows.WindowBase.ShowPhaseE.Showed;
        }

        const string Over = "GameOverWindow(Clone)";

        // Back on the map after a party, the calendar played: each new day the HUD takes fans away
        // (GameHUDWindow.LostPeoples) and, with none left and no auto party queued, shows the game
        // over window with the player's totals and their ranks from the GameRanks table (fans 0-9,
        // days 10-19, money 20-29); the calendar stops.
        [Fact]
        public void GameOverOnTheMapWhenTheFansRunOut()
        {
            OpenPartyRoom();
            PlayToTheWinScreen();
            for (int k = 0; k < 3 && EngineLoop.LoadedScene == "WinTest"; k++)
            {
                Active("NextButton").SendMessage("OnClick");
                EngineLoop.RunFrames(100);
            }
            Assert.Equal("WorldMapRes", EngineLoop.LoadedScene);
            PlayerData player = PlayerDataController.GetPlayerData();
            Assert.True(player.GetAllFansCnt() > 0);
            Assert.Empty(player.GetAutoPartyList());
            GameOverWindow over = WindowsController.Instance.GameOverWindow;
            Assert.False(IsShown(over));

            GameObject x3 = Active("X3Button");
            for (int i = 0; i < 6000 && !IsShown(over); i++)
            {
                if (!x3.GetComponent<UIToggle>().value) x3.SendMessage("OnClick");
                EngineLoop.RunFrame();
            }
            Assert.True(IsShown(over));
            Assert.Equal(0, player.GetAllFansCnt());
            Assert.Equal("GAME OVER", Text(Over, "TitleLabel"));

            int days = Math.Abs((PlayerDataController.GetTestData().GetDateTime() - player.GetPLayerDateTime()).Days);
            Assert.Equal(days.ToString(), Text(Over, "DaysCnt"));
            WinScreenData party = player.GetPrevParties().Single();
            int fans = party.AddPeoplesParty.Values.Where(v => v > 0).Sum();
            int money = Math.Max(0, party.Profit - party.Spent);
            Assert.Equal(fans.ToString(), Text(Over, "FansCnt"));
            Assert.Equal(money.ToString(), Text(Over, "MoneyCnt"));
            List<GameRanks> ranks = PartyData.GetGameRanksList();
            string daysRank = ranks.Skip(10).Take(10).Last(r => r.count <= days).name;
            string fansRank = ranks.Take(10).Last(r => r.count <= fans).name;
            string moneyRank = ranks.Skip(20).Take(10).Last(r => r.count <= money).name;
            Assert.Equal(daysRank, Text(Over, "DaysRankCnt"));
            Assert.Equal(daysRank + " " + fansRank + " " + moneyRank, Text(Over, "AchivedText"));

            float progress = player.GetDayProgress();
            EngineLoop.RunFrames(50);
            Assert.Equal(progress, player.GetDayProgress());
        }

        // A quest the dialogue made active (FirstParty: a party and 20 visitors) completes on the
        // party's own figures: the win screen that CompleteParty loads counts the party and its
        // paying visitors. Each visitor pays the entrance fee as the entrance's behaviour tree
        // has it do (RunTycoonAction AddFee: the FeeEvent status effect).
        [Fact]
        public void QuestActiveInTheDialogueCompletesOnThePartysResult()
        {
            OpenPartyRoom();
            QuestLog.SetQuestState("FirstParty", QuestState.Active);
            DataBaseSyncController.SyncPlayerData();
            Quest quest = QuestContoller.Instance.GetAllQuests()["FirstParty"];
            Assert.False(quest.IsComplete);

            Active("Play").SendMessage("OnClick");
            EngineLoop.RunFrames(60);
            List<NpcBase> visitors = NpcController.GetNpcList().Where(n => n.StatusData.IsVisitor).ToList();
            Assert.True(visitors.Count >= 20);
            visitors.ForEach(n => StatusEffectController.AddUnique(n, StatusEffectData.EffectTidE.FeeEvent));
            ToTheWinScreen();

            Assert.Equal(visitors.Count, PartyData.WinScreenData.Comes);
            Assert.True(quest.IsComplete);
            Assert.Equal(QuestState.Success, QuestLog.GetQuestState("FirstParty"));
            Assert.Equal(QuestState.Success, PlayerDataController.GetPlayerData().GetQuestState("FirstParty"));
        }

        // The room opens with the electricity bar full at the room's supply (Room table: the
        // CountryHouse has 100, nothing placed uses any) and the fun bar without its controls. At
        // Play the electricity bar goes, the fun bar's people and speaker buttons come, and the
        // party start takes the action a conversation left in "TriggerAction" once.
        [Fact]
        public void BarsAtTheRoomsOpeningAndAtThePartysStart()
        {
            OpenPartyRoom();
            var electricity = WindowsController.Instance.ElectricityBarWindow;
            var fun = WindowsController.Instance.FunBarWindow;
            Assert.True(IsShown(electricity));
            Assert.True(IsShown(fun));
            Assert.Equal(PartyData.GetRoomData(PartyData.WinScreenData.RoomType).max_electricity.ToString(), In("ElectricityBarWindow(Clone)", "Trump").transform.Find("Label").GetComponent<UILabel>().text);
            Assert.Equal(0, electricity.GetElectricity());
            Assert.False(In("FunBarWindow(Clone)", "PeopleButton").activeSelf);

            DialogueLua.SetVariable("TriggerAction", "DriveInLimoEvent");
            Active("Play").SendMessage("OnClick");
            EngineLoop.RunFrames(60);
            Assert.Equal(Assets.Scripts.Workshop.Windows.WindowBase.ShowPhaseE.Hided, electricity.GetViewPhase());
            Assert.True(In("FunBarWindow(Clone)", "PeopleButton").activeInHierarchy);
            Assert.True(In("FunBarWindow(Clone)", "SpeakerButton").activeInHierarchy);
            Assert.Equal("", DialogueLua.GetVariable("TriggerAction").AsString);
            // The people button turns its overlay on, and off again.
            In("FunBarWindow(Clone)", "PeopleButton").SendMessage("OnClick");
            Assert.True(fun.isShowPeopleGrade);
            In("FunBarWindow(Clone)", "PeopleButton").SendMessage("OnClick");
            Assert.False(fun.isShowPeopleGrade);
        }

        static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.parent = parent.transform;
            return go;
        }

        // The picker's tool prefabs (Resources/Workshop/Tools) are not written: the speaker's is
        // built by hand as its prefab is wired (a button with its label and mods row, the "Item"
        // content holding the spawner and the Equipment group) and taken into the picker as
        // LoadObjectsToMemory takes a loaded prefab: under the scroll grid, bound to the Item
        // table's row of its prefab name.
        static ScrollItemBase SpeakerTool()
        {
            var clip = new GameObject("Speaker");
            clip.AddComponent<UISprite>().width = 100;
            clip.AddComponent<UIButton>();
            Child(clip, "Mods").AddComponent<UIGrid>();
            Child(clip, "Label").AddComponent<UILabel>().text = "Speaker";
            GameObject content = Child(clip, "Item");
            content.AddComponent<WorkshopSelectorObject>().listGroup = new List<WorkshopSelectorObject.TypeGroupE> { WorkshopSelectorObject.TypeGroupE.Equipment };
            var spawner = content.AddComponent<Assets.Scripts.Controllers.Npc.SpawnerObject>();
            spawner.Name = "Speaker";
            spawner.Pathes = new[] { "Speaker" };
            spawner.AiType = Assets.Scripts.SceneObjects.UObjectBase.ObjectAiTypeE.Speaker;
            spawner.SpawnArea = Vector2.zero;
            GameObject grid = In("ToolSelectorGameWindow(Clone)", "Scroll View");
            clip.transform.parent = grid.transform;
            var tool = new ScrollItemBase(clip) { scrollContrainer = grid.transform };
            tool.SetPartyItem(PartyData.GetItemData().Find(e => e.prefab == clip.name));
            var list = (List<ScrollItemBase>)typeof(ToolSelectorGameWindow).GetField("_allItemsList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(WindowsController.Instance.ToolSelectorGameWindow);
            list.Add(tool);
            return tool;
        }

        // In the party room the picker's Equipment tab lists the speaker; a click on it takes one
        // to the mouse and a left click drops it: the Item table's cost is charged, the item is
        // recorded among the player's items of the room, and its use (Item table: 10) is taken
        // from the electricity bar as ReserveElectricity takes it for the room's equipment.
        [Fact]
        public void SpeakerBoughtFromTheEquipmentPanelIsPlacedChargedAndUsesElectricity()
        {
            OpenPartyRoom();
            // The picker's pop-up for a snack table (Item table: supply price 30) lists its dish price.
            WindowsController.Instance.ToolSelectorGameWindow.popUpItem.SetPartyItemData(PartyData.GetItemData().Find(e => e.id == 3));
            GameObject dish = In("ToolSelectorGameWindow(Clone)", "Dish");
            Assert.True(dish.activeSelf);
            Assert.Equal("30", dish.transform.Find("Label").GetComponent<UILabel>().text);
            ScrollItemBase tool = SpeakerTool();
            PartyItemData row = tool.GetPartyItem();
            Assert.Equal(1, row.id);
            In("ToolSelectorGameWindow(Clone)", "EquipmentButton").SendMessage("OnClick");
            EngineLoop.RunFrames(2);
            Assert.Equal("Scroll View", tool.Clip.transform.parent.name);
            int cash = PlayerDataController.GetCashCnt();
            int room = (int)CalculationController.CurrentRoomType;
            int items = PlayerItemDataController.GetItemRoom(room).Count;

            tool.Clip.SendMessage("OnClick");
            Input.mousePosition = new Vector3(640f, 360f, 0f);
            EngineLoop.RunFrames(2);
            Input.SetMouseButton(0, true);
            EngineLoop.RunFrame();
            Input.SetMouseButton(0, false);
            EngineLoop.RunFrames(2);

            Assert.Equal(cash - 100, PlayerDataController.GetCashCnt());
            Assert.Equal(items + 1, PlayerItemDataController.GetItemRoom(room).Count);
            Assert.Equal(1, PlayerItemDataController.GetItemRoom(room).Last().id_item);
            Assets.Scripts.SceneObjects.UObjectBase speaker = Assert.Single(Assets.Scripts.Controllers.UObjects.UObjectsController.GetEquipmentItems());
            Assert.False(Assets.Scripts.Workshop.WorkshopController.GetItemsList().Single(e => e.GetData().UobjRef == speaker).GetData().IsDragged);
            Assert.Equal(10, WindowsController.Instance.ElectricityBarWindow.GetElectricity());

            // Play saves the room and builds it again from its layout: the speaker comes back bound
            // to its bought item, as equipment.
            Active("Play").SendMessage("OnClick");
            EngineLoop.RunFrames(60);
            var rebuilt = Assert.Single(Assets.Scripts.Controllers.UObjects.UObjectsController.GetEquipmentItems());
            Assert.NotSame(speaker, rebuilt);
            Assert.Equal(1, rebuilt.GetPlayerItemData().id_item);
        }

        // An event (Events table) pauses play while its window is shown; a second one shown over it
        // and then closed with OK lets play run again.
        [Fact]
        public void ASecondEventOverTheFirstStillResumesPlayWhenClosed()
        {
            OpenPartyRoom();
            TriggerEventWindow events = WindowsController.Instance.TriggerEventWindow;
            events.StartEventWindow(TriggerEventWindow.EventType.Info, null, "Crowd From Limo");
            EngineLoop.RunFrames(30);
            Assert.Equal(0f, Time.timeScale);
            events.StartEventWindow(TriggerEventWindow.EventType.Info, null, "Police");
            EngineLoop.RunFrames(30);
            In("TriggerEventWindow(Clone)", "OkButton").SendMessage("OnClick");
            EngineLoop.RunFrames(30);
            Assert.Equal(1f, Time.timeScale);
        }

        static void Key(KeyCode key)
        {
            Input.SetKey(key, true);
            EngineLoop.RunFrame();
            Input.SetKey(key, false);
            EngineLoop.RunFrame();
        }
    }
}
