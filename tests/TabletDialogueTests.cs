using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Windows.MobileTabletWindow;
using Assets.Scripts.Windows.QuestDialog;
using Assets.Scripts.Windows.ThemeSelectionWindow;
using Assets.Scripts.Windows.WinScreenWindow;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.LevelManagement;
using Assets.Scripts.Workshop.Windows;
using Assets.Runtime.Variables;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Npc;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TabletDialogueTests : EngineTest
    {
        // A new game from the main menu, as its slot menu starts one, then the world map.
        private static void StartNewGame()
        {
            StartScene("MainMenu", 10);
            PlayerDataController.NewGame(GameOptionsController.Instance.RetrieveAndIncrementSaveSlotId());
            StartItemController.Instance.RegisterStartItems();
            StartScene("WorldMapRes", 30);
        }

        // What the host's "click NAME" does: OnClick on the active object of that name.
        private static void Click(string name, int frames = 30)
        {
            EngineLoop.AllObjects.First(o => o.activeInHierarchy && o.name == name).SendMessage("OnClick");
            EngineLoop.RunFrames(frames);
        }

        private static string[] Texts(string root)
        {
            GameObject group = EngineLoop.AllObjects.First(o => o.name == root);
            return group.GetComponentsInChildren<UILabel>(true).Where(l => l.gameObject.activeInHierarchy)
                .Select(l => l.text).Where(t => !string.IsNullOrEmpty(t)).ToArray();
        }

        // The HUD's mail button opens the tablet on the Intro chat (it holds until Margo is met;
        // Keyf's needs MargoMet and is no chat yet). Margo's line comes in, the answer runs
        // its Lua script and the sync moves the cash it adds into the save, which makes Keyf's
        // condition hold; the reward answer shows the reward cards and the chat leaves, and the
        // next day's check does not bring it back.
        [Fact]
        public void TabletChatRunsItsAnswersScriptsAndRewards()
        {
            StartNewGame();
            var tablet = WindowsController.Instance.MobileTabletWindow;
            Click("MailButton", 300);
            Assert.Equal(WindowBase.ShowPhaseE.Showed, tablet.GetViewPhase());
            string[] chat = Texts("MessageGroup");
            Assert.Contains("Intro", chat);
            Assert.DoesNotContain("Keyf", chat);
            Assert.Contains("Margo joined chat", chat);
            Assert.Contains("[166BA1]Margo:[-] [081D47]Hello! I heard you throw parties.[-]", chat);
            Assert.Contains("Not me.", chat);

            int cash = PlayerDataController.GetCashCnt();
            Click("ButtonAnswer1", 300);
            Assert.True(DialogueLua.GetVariable("MargoMet").AsBool);
            Assert.Equal(cash + 50, PlayerDataController.GetCashCnt());
            chat = Texts("MessageGroup");
            Assert.Contains("Keyf", chat);
            Assert.Contains("[FFFFFF]Sure do!    [-]", chat);
            Assert.Contains("[166BA1]Margo:[-] [081D47]Then here is something to start with.[-]", chat);

            Click("ButtonReward", 60);
            var reward = PlayerDataController.GetRewardsList().Single();
            Assert.Equal(100, reward.Value);
            Assert.True(EngineLoop.AllObjects.First(o => o.name == "CardsPanel").activeSelf);
            Assert.DoesNotContain("Intro", Texts("MessageGroup"));
            tablet.TryAddChat();
            EngineLoop.RunFrames(30);
            Assert.DoesNotContain("Intro", Texts("MessageGroup"));

            // Keyf's chat runs to its end once; closed, it leaves, and later days do not bring it back.
            EngineLoop.RunFrames(400);
            chat = Texts("MessageGroup");
            Assert.Contains("[166BA1]Keyf:[-] [081D47]Margo says your parties are fun. See you there![-]", chat);
            Assert.Single(chat, "left chat");
            Click("CloseButton", 60);
            tablet.TryAddChat();
            Click("MailButton", 300);
            Assert.DoesNotContain("Keyf", Texts("MessageGroup"));
            // Its "left chat" takes the last line's DialogId, so the save keeps it out (a rebuilt chat posts it again).
            Assert.DoesNotContain(PlayerDataController.GetPlayerData().GetConversationHistoryList(2),
                m => m.SystemMessageType == DialogMessageData.SystemMessageE.LeftTheGroup);
        }
    
        // A party played before the map loads is in the tablet's reports: the report tab shows its
        // theme, room and total (income minus expenses). The month top (as the calendar opens it on
        // the first of a month) fills the leaderboard tab once for that date.
        [Fact]
        public void TabletReportsThePlayedPartyAndTheMonthTop()
        {
            StartScene("MainMenu", 10);
            PlayerDataController.NewGame(GameOptionsController.Instance.RetrieveAndIncrementSaveSlotId());
            var player = PlayerDataController.GetPlayerData();
            foreach (int[] p in new[] { new[] { 100, 0, 3, 200, 10 }, new[] { 500, 320, 7, 900, 40 } })
                player.SaveParty(new WinScreenData
                {
                    RoomType = ThemeSelectionWindow.RoomTypeE.CountryHouse, ThemeType = ThemeSelectionWindow.ThemeTypeE.Disco,
                    Profit = p[0], Spent = p[1], Disappointed = p[2], Invest = p[3], Likes = p[4], Date = player.GetPLayerDateTime()
                });
            StartScene("WorldMapRes", 30);
            var tablet = WindowsController.Instance.MobileTabletWindow;
            Click("MailButton", 300);
            Click("ReportsButton", 60);
            string[] report = Texts("ReportGroup");
            Assert.Contains("$180", report);
            Assert.Contains("DISCO", report);

            player.SetPlayerDateTime(2017, 2, 1);
            tablet.ShowMonthTop();
            EngineLoop.RunFrames(60);
            TopChatData top = player.GetTopChatDatas().Single();
            // January's parties: income and likes add up, disappointment and investment keep the highest.
            var expected = new Dictionary<MobileTabletLeader.TopGradeTypeE, int>
            {
                { MobileTabletLeader.TopGradeTypeE.Income, 280 }, { MobileTabletLeader.TopGradeTypeE.Likes, 50 },
                { MobileTabletLeader.TopGradeTypeE.Disapointment, 7 }, { MobileTabletLeader.TopGradeTypeE.Expence, 900 },
            };
            Assert.Equal(expected[top.TopType], top.TopData["You"]);
            Assert.Equal(9, top.TopData.Count);
            Assert.Contains(top.TopData.First().Key, Texts("LeaderGroup"));
            tablet.ShowMonthTop();
            Assert.Single(player.GetTopChatDatas());
        }

        // The game's SelectNpcTarget task on a guest of the level: it sends the guest to the node
        // within its radius (Success) and keeps Running while the node is out of reach.
        [Fact]
        public void SelectNpcTargetConditionalReturnsItsStatusOnAGuest()
        {
            StartScene("MainMenu");
            StartScene("test2");
            var data = new NpcSpawnerData();
            data.Pathes[0] = "Visitor";
            data.Position = new Vector3(200f, 0f, 0f);
            SpawnerNpc spawner = SpawnerController.CreateNpcSpawner(data);
            spawner.SpawnArea = Vector2.zero;
            NpcBase guest = spawner.ActivateSpawn()[0];
            var tree = guest.GetNpcCompsData().Clip.AddComponent<BehaviorTree>();
            var cache = new SharedNpcBaseAi();
            cache.Value.Add(guest.BaseAiComp);
            tree.SetVariable("NpcBaseScript", cache);
            TargetMono node = TargetController.CreateNewTargetForEvent(Vector3.zero);

            var task = new SelectNpcTarget { Owner = tree, NodeTarget = node.transform, RadiusMask = 50 };
            task.OnAwake();
            task.OnStart();
            Assert.Equal(TaskStatus.Running, task.OnUpdate());
            task.RadiusMask = 0;
            task.OnStart();
            Assert.Equal(TaskStatus.Success, task.OnUpdate());
            Assert.Same(node, guest.GetCurrentTarget());
        }
    }
}
