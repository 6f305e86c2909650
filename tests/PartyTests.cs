using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.AchievementController;
using Assets.Scripts.Windows.ThemeSelectionWindow;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Windows.WinScreenWindow;
using Assets.Scripts.Workshop;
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
            PlayerDataController.NewGame(0);
            StartScene("WorldMapRes", 30);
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
            RoomChargeData charge = PlayerDataController.Instance.GetChargeData(PartyData.WinScreenData.RoomId);
            float energy = charge.CurrentEnergy;
            DateTime day = PlayerDataController.GetPlayerData().GetPLayerDateTime();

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
    }
}
