using System.Linq;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.AchievementController;
using Assets.Scripts.Controllers.Quest;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class QuestEconomyTests : EngineTest
    {
        // The tables loaded by the main menu and a new game in slot 0.
        static void NewGame()
        {
            StartScene("MainMenu", 10);
            if (AchievementController.Instance == null) new GameObject("AchievementController").AddComponent<AchievementController>();
            PlayerDataController.NewGame(0);
        }

        // FirstParty (QuestsData) needs a party (PartyCount >= 1) and 20 visitors (VisitorsCount
        // >= 20, counted up): it completes only when both are met, then turns Success; a cash
        // reward waits in the list until claimed, and is paid once.
        [Fact]
        public void QuestCompletesOnItsTriggersAndItsRewardIsClaimedIntoCash()
        {
            NewGame();
            PlayerDataController.GetPlayerData().SetQuestState("FirstParty", QuestState.Active);
            QuestContoller.Instance.Init();
            Quest quest = QuestContoller.Instance.GetAllQuests()["FirstParty"];

            QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.PartyCount, 1);
            QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.VisitorsCount, 19);
            Assert.False(quest.IsComplete);
            Assert.False(QuestContoller.Instance.GetTriggerCount(QuestTrigger.TriggerType.VisitorsCount, 5));
            QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.VisitorsCount, 1);
            Assert.True(quest.IsComplete);
            Assert.Equal(QuestState.Success, PlayerDataController.GetPlayerData().GetQuestState("FirstParty"));

            int cash = PlayerDataController.GetCashCnt();
            QuestContoller.Instance.AddReward("CashCnt", 50, "FirstParty");
            QuestReward reward = QuestContoller.Instance.GetRewardsList().Last();
            Assert.Equal(cash, PlayerDataController.GetCashCnt());
            QuestContoller.Instance.ClaimReward(reward.IdKey);
            QuestContoller.Instance.ClaimReward(reward.IdKey);
            Assert.Equal(cash + 50, PlayerDataController.GetCashCnt());
            Assert.DoesNotContain(reward, QuestContoller.Instance.GetRewardsList());
        }

        // A SnackTable (Item table: cost 60, 20 portions at 30, reload 10 a portion) bought in the
        // room is stocked full; visitors take portions until none is left (the next is refused);
        // the resupply costs the missing portions at the reload price and fills it again.
        [Fact]
        public void ItemIsBoughtSuppliedRunsOutAndIsResupplied()
        {
            NewGame();
            CalculationController.CurrentRoomType = Assets.Scripts.Windows.ThemeSelectionWindow.ThemeSelectionWindow.RoomTypeE.CountryHouse;
            PartyItemData snack = PartyData.GetItemData().First(e => e.name == "SnackTable");
            int id = PlayerItemDataController.AddItem(snack);

            var item = PlayerItemDataController.FindItem(id);
            Assert.Equal(60, PlayerItemDataController.GetCostEquip((int)CalculationController.CurrentRoomType));
            Assert.Equal(30, PlayerItemDataController.GetSupplyPrice(id));
            Assert.Equal(20, item.supplyCount);
            Assert.True(PlayerItemDataController.IsSupplyFull(id));

            for (int i = 0; i < 20; i++) Assert.True(PlayerItemDataController.UpdateSupplyCount(id, -1));
            Assert.False(PlayerItemDataController.UpdateSupplyCount(id, -1));
            Assert.Equal(0, item.supplyCount);
            Assert.Equal(200, PlayerItemDataController.GetResupplyPrice(id));

            PlayerItemDataController.UpdateSupplyCount(id, 5);
            Assert.Equal(150, PlayerItemDataController.GetResupplyPrice(id));
            PlayerItemDataController.ResupplyItem(id);
            Assert.True(PlayerItemDataController.IsSupplyFull(id));
            Assert.Equal(0, PlayerItemDataController.GetResupplyPrice(id));
        }

        // XP reaches a level at the Exp table's threshold (level 1 at 100, level 2 at 300); the
        // likes of a party are what CompleteParty adds as XP.
        [Fact]
        public void XpReachesALevelAtTheTablesThreshold()
        {
            NewGame();
            Assert.Equal(0, PartyData.GetLevel(PlayerDataController.GetXp()));
            PlayerDataController.ChangeXP(99);
            Assert.Equal(0, PartyData.GetLevel(PlayerDataController.GetXp()));
            PlayerDataController.ChangeXP(1);
            Assert.Equal(1, PartyData.GetLevel(PlayerDataController.GetXp()));
            PlayerDataController.ChangeXP(200);
            Assert.Equal(2, PartyData.GetLevel(PlayerDataController.GetXp()));
        }
    }
}
