using System.Collections.Generic;
using System.Linq;
using AlienFXManagedWrapper;
using Assets.Scripts.Controllers.AnalyticsController;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.Twitch;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.View.Windows;
using Assets.Scripts.Controllers.Game.AchievementController;
using GameAnalyticsSDK;
using Assets.Dialogue_System.TestDialogs;
using PixelCrushers.DialogueSystem;
using Steamworks;
using UnityEngine;
using Xunit;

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

        // A conversation's script names an achievement; the sync after the answer hands it to the
        // main menu's AchievementController object, whose SteamStatsAndAchievements counts the
        // stat, unlocks the achievement in Steam with the lights' achievement sequence and stores
        // the stat. The variable is cleared so the next sync does not process it again; the
        // achievement processed once more counts the stat on but unlocks nothing again.
        [Fact]
        public void DialogueAchievementUnlocksInSteamOnceWithItsLights()
        {
            StartScene("MainMenu", 10);
            var stats = AchievementController.Instance.statsAndAchievements;
            Assert.IsType<SteamStatsAndAchievements>(stats);
            PlayerDataController.NewGame(GameOptionsController.Instance.RetrieveAndIncrementSaveSlotId());

            Lua.Run("Variable[\"AchievementToProcess\"] = \"TylerSuccess\"");
            DataBaseSyncController.SyncPlayerData();
            Assert.Equal(string.Empty, DialogueLua.GetVariable("AchievementToProcess").AsString);
            EngineLoop.RunFrames(2);
            bool achieved;
            SteamUserStats.GetAchievement("ACH_TYLER_DONE", out achieved);
            Assert.True(achieved);
            int stored;
            SteamUserStats.GetStat("NumTylerSuccess", out stored);
            Assert.Equal(1, stored);
            Assert.Equal(0xFFE2A93Du, Shown());
            EngineLoop.RunFrames(160);
            Assert.Equal(0u, Shown());
            int total = stats.totalAchievements;

            DataBaseSyncController.SyncPlayerData();
            AchievementController.Instance.ProcessAchievement("TylerSuccess");
            EngineLoop.RunFrames(2);
            SteamUserStats.GetStat("NumTylerSuccess", out stored);
            Assert.Equal(2, stored);
            Assert.Equal(total, stats.totalAchievements);
            Assert.Equal(0u, Shown());
        }

        // Raising the level from 0 by 30 reaches level 30: the level-25 achievement unlocks, the
        // level-50 one does not.
        [Fact]
        public void RaisingTheLevelUnlocksTheAchievementOfTheLevelReached()
        {
            StartScene("MainMenu", 10);
            PlayerDataController.ChangeLevel(30);
            EngineLoop.RunFrames(2);
            bool achieved;
            SteamUserStats.GetAchievement("ACH_REACH_25_LEVEL", out achieved);
            Assert.True(achieved);
            SteamUserStats.GetAchievement("ACH_REACH_50_LEVEL", out achieved);
            Assert.False(achieved);
        }

        // The game-over sequence sets its colours in order, each held for its pause (Pause(n)
        // holds the queue n ticks, one tick a frame); another sequence is refused while it plays.
        [Fact]
        public void GameOverLightsRunInOrderWithTheirPauses()
        {
            StartScene("MainMenu", 10);
            AlienFXLightsController.Instance.PlayGameOver();
            var seen = new List<uint>();
            for (int i = 0; i < 60; i++)
            {
                EngineLoop.RunFrame();
                seen.Add(Shown());
                if (i == 5) AlienFXLightsController.Instance.PlayOpenMessage();
            }
            var runs = new List<KeyValuePair<uint, int>>();
            foreach (uint c in seen)
                if (runs.Count > 0 && runs[runs.Count - 1].Key == c) runs[runs.Count - 1] = new KeyValuePair<uint, int>(c, runs[runs.Count - 1].Value + 1);
                else runs.Add(new KeyValuePair<uint, int>(c, 1));
            Assert.Equal(new[] { 0xFFF2BD24u, 0u, 0xFFD35021u, 0u }, runs.Select(r => r.Key));
            Assert.Equal(new[] { 17, 7, 25 }, runs.Take(3).Select(r => r.Value));
        }
    }

    public class AudioAnalyticsTwitchTests : EngineTest
    {
        // The menu music loops at the music channel's share of the options' music volume and
        // follows a change of the option; an effect plays at the UI share of the sound volume; a
        // one-channel track stops the other music; an unknown name plays nothing.
        [Fact]
        public void MusicAndEffectsPlayAtTheOptionsVolumes()
        {
            StartScene("MainMenu", 10);
            Assets.Scripts.Core.BrisaZoMainMenu.PlayMusic();
            AudioSource music = AudioController.GetCurrentAudioMusic();
            Assert.Equal("TycoonMain", music.gameObject.name);
            Assert.True(music.loop);
            Assert.Equal(0.3f, music.volume, 3);
            GameOptionsController.Instance.SetMusicVolume("50");
            GameOptionsController.Instance.UpdateGameOptions();
            Assert.Equal(0.15f, music.volume, 3);

            AudioController.Instance.PlayAudio("coin", false);
            AudioSource coin = EngineLoop.AllObjects.First(o => o.name == "coin").GetComponent<AudioSource>();
            Assert.True(coin.isPlaying);
            Assert.Equal(0.5f, coin.volume, 3);

            AudioController.Instance.PlayAudio("TycoonMap1", true, false, true, true);
            Assert.False(music.isPlaying);
            Assert.Equal("TycoonMap1", AudioController.GetCurrentAudioMusic().gameObject.name);
            AudioController.Instance.PlayAudio("NoSuchTrack");
            Assert.DoesNotContain(EngineLoop.AllObjects, o => o.name == "NoSuchTrack");
        }

        // Analytics events reach the GameAnalytics stand-in's log: the scene-load design event,
        // a design event built part by part (a repeated part sends the pending parts first),
        // progression and resource events.
        [Fact]
        public void AnalyticsEventsReachTheLog()
        {
            var log = new List<string>();
            Application.logMessageReceived += (m, st, t) => log.Add(m);
            StartScene("MainMenu", 10);
            Assert.Contains("GameAnalytics: design Tutorial:LoadScene:MainMenu", log);

            AnalyticsController.AddCategoryEvent(AnalyticsController.CategoryType.Category, "Shop");
            AnalyticsController.AddCategoryEvent(AnalyticsController.CategoryType.Category, "Bar");
            AnalyticsController.AddCategoryEvent(AnalyticsController.CategoryType.SubCategory, "Buy");
            AnalyticsController.AddCategoryEvent(AnalyticsController.CategoryType.Outcome, "Beer");
            AnalyticsController.SendAnalyticsEvent(GAProgressionStatus.Fail, "PartyFlow", "Party", "AbortParty", 1);
            AnalyticsController.SendAnalyticsEvent(GAResourceFlowType.Sink, "Item", 2f, "Food", "7");
            Assert.Equal(new[]
            {
                "GameAnalytics: design Shop", "GameAnalytics: design Bar:Buy:Beer",
                "GameAnalytics: progression Fail PartyFlow:Party:AbortParty score 1",
                "GameAnalytics: resource Sink Item 2 Food:7",
            }, log.Where(m => m.StartsWith("GameAnalytics")).Skip(log.Count(m => m.StartsWith("GameAnalytics")) - 4));
        }

        // The Twitch settings the config popup saves are kept in the options and read back.
        [Fact]
        public void TwitchConfigIsKept()
        {
            StartScene("MainMenu", 10);
            TwitchConfigInputField.UpdateInputNickname("StreamerName");
            TwitchConfigInputField.UpdateInputOauth("oauth:abc123");
            TwitchConfigInputField.UpdateEnableTwitchChat(true);
            TwitchConfigInputField.Save();
            GameOptionsController.Instance.TwitchNickName = GameOptionsController.Instance.TwitchOauth = string.Empty;
            GameOptionsController.Instance.SetTwitchChatEnable(false);
            GameOptionsController.Instance.LoadGameOptions();
            Assert.Equal("streamername", GameOptionsController.Instance.TwitchNickName);
            Assert.Equal("oauth:abc123", GameOptionsController.Instance.TwitchOauth);
            Assert.True(GameOptionsController.Instance.IsTwitchChatEnable());
        }

        // The Twitch server session as the main menu asks for it: Connecting until the server
        // answers; callbacks wait for Connected or Disconected (not the states between) and run
        // once; a disconnect of a session that is not connected sends nothing and leaves it; a
        // reconnect of one that is not connected connects it, and once connected the session
        // updates.
        [Fact]
        public void ServerSessionStateMachine()
        {
            FrameCreator.Init();
            ServerInteractionController.Init();
            ServerInteractionController.ChangeConnectionAction(ServerInteractionController.ServerConnectionActionE.Connect);
            EngineLoop.RunFrames(2);
            Assert.False(ServerInteractionController.IsConnected());
            int connects = 0, disconnects = 0;
            ServerInteractionController.SetOnConnectAction(() => connects++);
            ServerInteractionController.SetOnDisconnectAction(() => disconnects++);
            ServerInteractionController.ChangeConnectionState(ServerInteractionController.ServerConnectionStateE.Disconecting);
            Assert.Equal(0, connects + disconnects);
            ServerInteractionController.ChangeConnectionState(ServerInteractionController.ServerConnectionStateE.Connected);
            Assert.True(ServerInteractionController.IsConnected());
            Assert.Equal(1, connects);
            ServerInteractionController.ChangeConnectionState(ServerInteractionController.ServerConnectionStateE.Connected);
            Assert.Equal(1, connects);

            ServerInteractionController.Reset();
            ServerInteractionController.SetOnDisconnectAction(() => disconnects++);
            ServerInteractionController.ChangeConnectionAction(ServerInteractionController.ServerConnectionActionE.Disconect);
            EngineLoop.RunFrames(2);
            Assert.Equal(0, disconnects);
            ServerInteractionController.ChangeConnectionState(ServerInteractionController.ServerConnectionStateE.Disconected);
            Assert.Equal(1, disconnects);

            ServerInteractionController.ChangeConnectionAction(ServerInteractionController.ServerConnectionActionE.Reconnect);
            EngineLoop.RunFrame();
            ServerInteractionController.SetOnConnectAction(() => connects++);
            ServerInteractionController.ChangeConnectionState(ServerInteractionController.ServerConnectionStateE.Connected);
            Assert.Equal(2, connects);
            ServerInteractionController.Reset();
        }
    }
}
