using System;
using System.IO;
using System.Linq;
using Assets.Scripts.AppData;
using Assets.Scripts.Config;
using Assets.Scripts.Npc;
using Assets.Scripts.Windows.MobileTabletWindow;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DataTests : EngineTest
    {
        // The main menu's start loads the content tables: the Exp levels, a theme's positive and
        // negative mods and the month-top table (enums by name, the value ranges as arrays, one row
        // per behaviour and grade) reach their readers.
        [Fact]
        public void TheMainMenuStartLoadsTheTablesIntoTheirReaders()
        {
            StartScene("MainMenu", 10);
            Assert.Equal(600, PartyData.GetExp(3));
            Assert.Equal(0, PartyData.GetExp(100000));
            Assert.Equal("Disco", PartyData.GetThemeData(1).name);
            Assert.Equal(new[] { NpcStatusDataController.StatusModE.Music, NpcStatusDataController.StatusModE.Light, NpcStatusDataController.StatusModE.Dj },
                PartyData.GetModsTheme(1, false));
            Assert.Equal(new[] { NpcStatusDataController.StatusModE.NoMusic, NpcStatusDataController.StatusModE.NoLight },
                PartyData.GetModsTheme(1, true));
            var rows = PartyData.GetTopPersonList();
            Assert.Equal(12, rows.Count);
            TopPersonData likes = rows.Single(r => r.PersonTopBeh == MobileTabletLeader.PersonTopBehE.Alpha
                                                  && r.TopGradeType == MobileTabletLeader.TopGradeTypeE.Likes);
            Assert.Equal(new[] { 3, 6 }, likes.Common);
            Assert.Equal(new[] { 15, 18 }, likes.Velvet);
        }

        // The settings XML is the first versioned name that loads and parses: at version 1.2.3
        // there is no settings_v1.2.3.xml, so settings_v1.2.xml is taken.
        [Fact]
        public void SettingsSelectionTakesTheFirstVersionedFileThatLoads()
        {
            File.WriteAllText(Path.Combine(DataPath, "settings_v1.2.xml"), "<settings/>");
            Config.BundleVersion = "1.2.3";
            Config.SettingsPathAllowed = new[] { new Uri(Path.Combine(DataPath, "settings.xml")).AbsoluteUri };
            SettingsXmlSelector.SelectSettingsXml();
            EngineLoop.RunFrames(5);
            Assert.True(SettingsXmlSelector.CompleteSelectSettingsXml());
            Assert.EndsWith("settings_v1.2.xml", Config.SettingsPath);
        }

        // A table that is not there reaches its error path, not its reader, and the loads still
        // all finish.
        [Fact]
        public void AMissingTableReachesItsErrorPath()
        {
            var loader = new GameObject("loader").AddComponent<XmlLoaderRequest>();
            string read = null;
            bool failed = false, finished = false;
            loader.StartLoad("", "PartyData/NoSuchTable", t => read = t, () => failed = true, true);
            loader.StartLoad("", "PartyData/Exp", t => { }, null, true);
            loader.OnFinishAll(() => finished = true);
            Assert.False(finished);
            EngineLoop.RunFrames(3);
            Assert.Null(read);
            Assert.True(failed);
            Assert.True(finished);
        }
    }
}
