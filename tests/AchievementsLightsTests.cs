using System.Collections.Generic;
using AlienFXManagedWrapper;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Game.AchievementController;
using Steamworks;
using UnityEngine;
using Xunit;
using EClientGameState = Assets.Scripts.Controllers.Game.AchievementController.StatsAndAchievements.EClientGameState;

namespace Game.Tests
{
    public class AchievementsLightsTests : EngineTest
    {
        // The colour the stand-in device's first light shows now, as 0xAARRGGBB.
        private static uint Shown()
        {
            var c = new LFX_ColorStruct();
            Assert.Equal(LFX_Result.LFX_Success, new LightFXController().LFX_GetLightColor(0, 0, ref c));
            return (uint)c.brightness << 24 | (uint)c.red << 16 | (uint)c.green << 8 | c.blue;
        }

        // The main menu's AchievementController object adds SteamStatsAndAchievements; a finished
        // green party unlocks its achievement in Steam (with the lights' achievement sequence) and
        // stores the stat; a second one counts the stat on but unlocks nothing again.
        [Fact]
        public void FinishedGreenPartyUnlocksItsAchievementOnceAndStoresTheStat()
        {
            StartScene("MainMenu", 10);
            new GameObject("AchievementController").AddComponent<AchievementController>();
            EngineLoop.RunFrames(3);
            var stats = AchievementController.Instance.statsAndAchievements;
            Assert.IsType<SteamStatsAndAchievements>(stats);

            AchievementController.Instance.ProcessAchievement(EClientGameState.FinishGreenParty);
            EngineLoop.RunFrames(2);
            bool achieved;
            SteamUserStats.GetAchievement("ACH_FINISH_1_GREEN_PARTY", out achieved);
            Assert.True(achieved);
            int stored;
            SteamUserStats.GetStat("NumGreenPartyFinished", out stored);
            Assert.Equal(stats.NumGreenPartyFinished, stored);
            Assert.Equal(0xFFE2A93Du, Shown());
            EngineLoop.RunFrames(160);
            Assert.Equal(0u, Shown());
            int total = stats.totalAchievements;

            AchievementController.Instance.ProcessAchievement("FinishGreenParty");
            EngineLoop.RunFrames(2);
            SteamUserStats.GetStat("NumGreenPartyFinished", out stored);
            Assert.Equal(stats.NumGreenPartyFinished, stored);
            Assert.Equal(total, stats.totalAchievements);
            Assert.Equal(0u, Shown());
        }
    }
}
