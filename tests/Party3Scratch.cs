using System;
using System.Linq;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Workshop;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
    public class Party3Scratch : EngineTest
    {
        readonly ITestOutputHelper o;
        public Party3Scratch(ITestOutputHelper o) { this.o = o; }
        static void Nx() { EngineLoop.AllObjects.First(x => x.name == "StartButton" && x.activeInHierarchy).SendMessage("OnClick"); EngineLoop.RunFrames(60); }
        [Fact]
        public void Explore()
        {
            StartScene("MainMenu", 10);
            DialogueLua.SetVariable("TriggerAction", "DriveInLimoEvent");
            if (Assets.Scripts.Controllers.Game.AchievementController.AchievementController.Instance == null) new GameObject("AchievementController").AddComponent<Assets.Scripts.Controllers.Game.AchievementController.AchievementController>();
            EngineLoop.AllObjects.First(x => x.name == "NewGameButton" && x.activeInHierarchy && x.transform.parent.parent.name == "MainMenu(Clone)").SendMessage("OnClick"); EngineLoop.RunFrames(60);
            o.WriteLine("a " + DialogueLua.GetVariable("TriggerAction").AsString);
            EngineLoop.AllObjects.First(x => x.name == "Button0" && x.activeInHierarchy && x.transform.parent.parent.name == "SaveGameSlots(Clone)").SendMessage("OnClick"); EngineLoop.RunFrames(100);
            o.WriteLine("b " + DialogueLua.GetVariable("TriggerAction").AsString);
            PlayerDataController.ChangeCashCnt(1000);
            var window = WindowsController.Instance.ThemeSelectionWindow;
            window.ChangeLocationBackground(Assets.Scripts.Windows.ThemeSelectionWindow.ThemeSelectionWindow.BackgroundTypeE.Home, (int)Assets.Scripts.Windows.ThemeSelectionWindow.ThemeSelectionWindow.RoomTypeE.CountryHouse);
            window.ShowInWindow();
            EngineLoop.RunFrames(30);
            Nx();
            window.GetThemeChoose().ActivateOnClickTheme();
            for (int k = 0; k < 3; k++) Nx();
            PlayerDataController.GetTestData().Partyduration = 10;
            o.WriteLine("before " + DialogueLua.GetVariable("TriggerAction").AsString);
            EngineLoop.AllObjects.First(x => x.name == "Play" && x.activeInHierarchy).SendMessage("OnClick");
            for (int i = 0; i < 3000 && EngineLoop.LoadedScene == "Workshop1"; i++) { EngineLoop.RunFrame(); if (i % 100 == 0) o.WriteLine(i + " " + DialogueLua.GetVariable("TriggerAction").AsString + " pm " + GameController.Instance.IsWorkshopPlayMode); }
            o.WriteLine(EngineLoop.LoadedScene + " end " + DialogueLua.GetVariable("TriggerAction").AsString);
        }
    }
}
