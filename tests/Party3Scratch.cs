using System;
using System.Linq;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Workshop;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
    public class Party3Scratch : EngineTest
    {
        readonly ITestOutputHelper o;
        public Party3Scratch(ITestOutputHelper o) { this.o = o; }
        [Fact]
        public void Explore()
        {
            var t = new PartyTests();
            var m = typeof(PartyTests).GetMethod("OpenPartyRoom", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            m.Invoke(null, null);
            EngineLoop.AllObjects.First(x => x.name == "Play" && x.activeInHierarchy).SendMessage("OnClick");
            for (int k = 0; k < 40 && EngineLoop.LoadedScene == "Workshop1"; k++) EngineLoop.RunFrames(100);
            EngineLoop.RunFrames(200);
            for (int k = 0; k < 3 && EngineLoop.LoadedScene == "WinTest"; k++)
            {
                EngineLoop.AllObjects.First(x => x.name == "NextButton" && x.activeInHierarchy).SendMessage("OnClick");
                EngineLoop.RunFrames(100);
            }
            o.WriteLine(EngineLoop.LoadedScene + " fans " + PlayerDataController.GetPlayerData().GetAllFansCnt() + " auto " + PlayerDataController.GetPlayerData().GetAutoPartyList().Count + " gow " + (WindowsController.Instance.GameOverWindow != null));
            var play = EngineLoop.AllObjects.First(x => x.name == "X3Button" && x.activeInHierarchy);
            for (int i = 0; i < 3000 && WindowsController.Instance.GameOverWindow.GetViewPhase() != Assets.Scripts.Workshop.Windows.WindowBase.ShowPhaseE.Showed; i++)
            {
                if (!play.GetComponent<UIToggle>().value) { play.SendMessage("OnClick"); }
                EngineLoop.RunFrame();
                if (i % 60 == 0) o.WriteLine(PlayerDataController.GetPlayerData().GetPLayerDateTime() + " fans " + PlayerDataController.GetPlayerData().GetAllFansCnt());
            }
            o.WriteLine("phase " + WindowsController.Instance.GameOverWindow.GetViewPhase());
            foreach (var l in EngineLoop.AllObjects.Where(x => x.GetComponent<UILabel>() != null && x.transform.parent != null && x.transform.parent.name == "Bg")) o.WriteLine(l.name + ": " + l.GetComponent<UILabel>().text);
        }
    }
}
