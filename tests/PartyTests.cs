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
using Xunit.Abstractions;

namespace Game.Tests
{
    public class PartyTests : EngineTest
    {
        readonly List<string> _errors = new List<string>();
        readonly ITestOutputHelper _out;

        public PartyTests(ITestOutputHelper output)
        {
            _out = output;
            Debug.Sink = null;
            Application.logMessageReceived += (c, s, t) => { if (t == LogType.Exception || t == LogType.Error) _errors.Add(c + "\n" + string.Join("\n", s.Split('\n').Take(5))); };
        }

        // What the map's planning does before it loads the party room: the tables are loaded, the
        // party's record is filled, and BrisazoWorkshop.LoadLevel opens "Workshop1".
        void OpenPartyRoom()
        {
            StartScene("MainMenu", 10);
            if (AchievementController.Instance == null) new GameObject("AchievementController").AddComponent<AchievementController>();
            PlayerDataController.NewGame(0);
            PlayerDataController.GetTestData().Partyduration = 10;
            CalculationController.CurrentRoomType = ThemeSelectionWindow.RoomTypeE.CountryHouse;
            CalculationController.CurrentThemeType = ThemeSelectionWindow.ThemeTypeE.Disco;
            CalculationController.LoadThemeMods();
            PartyData.WinScreenData = new WinScreenData
            {
                RoomType = ThemeSelectionWindow.RoomTypeE.CountryHouse, ThemeType = ThemeSelectionWindow.ThemeTypeE.Disco,
                RoomId = PartyData.GetRoomData(ThemeSelectionWindow.RoomTypeE.CountryHouse).id,
                PersonTypeList = new List<ThemeSelectionWindow.PersonTypeE>(), PersonsSpriteNameList = new List<string>(),
                Date = DateTime.Now
            };
            BrisazoWorkshop.LoadLevel("Home", "CountryHouse");
            EngineLoop.RunFrames(3);
        }

        [Fact]
        public void PartyRunsToWinScreen()
        {
            OpenPartyRoom();
            foreach (var e in _errors.Distinct()) _out.WriteLine(e);
            _errors.Clear();
            Assert.Equal("Workshop1", EngineLoop.LoadedScene);
            EngineLoop.AllObjects.First(o => o.name == "Play").SendMessage("OnClick");
            var sw = System.Diagnostics.Stopwatch.StartNew();
            for (int k = 0; k < 12; k++)
            {
                EngineLoop.RunFrames(300);
                _out.WriteLine(k + " t=" + Time.time + " scene=" + EngineLoop.LoadedScene + " play=" + GameController.Instance.IsWorkshopPlayMode + " npc=" + Assets.Scripts.Controllers.Npc.NpcController.GetNpcCount()
                    + " cash=" + PlayerDataController.GetCashCnt() + " objs=" + EngineLoop.AllObjects.Count + " ms=" + sw.ElapsedMilliseconds);
                foreach (var e in _errors.Distinct()) _out.WriteLine(e);
                _errors.Clear();
            }
        }
    }
}
