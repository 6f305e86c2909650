using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using PixelCrushers.DialogueSystem;

namespace Assets.Scripts.Controllers.Quest
{
    /// <summary>
    /// Runs the quests of the QuestsData/QuestTriggers tables. Quests live in the player's save;
    /// only quests the dialogue made Active count values. A quest whose triggers are all met turns
    /// Success in the quest log. Rewards wait in the player's list until claimed.
    /// </summary>
    public class QuestContoller
    {
        private static readonly QuestContoller _instance = new QuestContoller();

        public static QuestContoller Instance
        {
            get { return _instance; }
        }

        private Dictionary<string, Quest> _quests;
        private List<Quest> _currentQuests = new List<Quest>();

        public void Init()
        {
            var data = PlayerDataController.GetPlayerData();
            if (data.QuestsDic == null)
                data.QuestsDic = new Dictionary<string, Quest>();
            _quests = data.QuestsDic;
            var triggers = PartyData.GetQuestTriggersList();
            foreach (var row in PartyData.GetQuestsList())
            {
                if (!_quests.ContainsKey(row.name))
                    _quests.Add(row.name, new Quest(row, triggers));
            }
            RefreshCurrentQuests();
        }

        public void ResetController()
        {
            _quests = null;
            _currentQuests.Clear();
        }

        public Dictionary<string, Quest> GetAllQuests()
        {
            return _quests;
        }

        public void RefreshCurrentQuests()
        {
            _currentQuests.Clear();
            if (_quests == null)
                return;
            var data = PlayerDataController.GetPlayerData();
            _currentQuests.AddRange(_quests.Values.Where(e => !e.IsComplete && data.GetQuestState(e.Name) == QuestState.Active));
        }

        /// <summary>
        /// True while a current quest has an open trigger of this type that has counted nothing
        /// yet, so a total gathered before can be fed to it first.
        /// </summary>
        public bool GetTriggerCount(QuestTrigger.TriggerType type, int count)
        {
            return count != 0 && _currentQuests.Any(q => q.Triggers.Any(t => t.Type == type && !t.IsComplete && t.Current == 0));
        }

        public void ProcessValueForQuest(QuestTrigger.TriggerType type, int value = 1, bool isMax = false, bool isChange = false)
        {
            foreach (var quest in _currentQuests.ToList())
            {
                if (quest.Process(type, value, isMax, isChange))
                    CompleteQuest(quest);
            }
        }

        private void CompleteQuest(Quest quest)
        {
            quest.IsComplete = true;
            _currentQuests.Remove(quest);
            var data = PlayerDataController.GetPlayerData();
            data.SetQuestState(quest.Name, QuestState.Success);
            QuestLog.SetQuestState(quest.Name, QuestState.Success);
            var done = data.GetObjectivesQuestDic();
            int count;
            done.TryGetValue(quest.Name, out count);
            done[quest.Name] = count + 1;
        }

        /// <summary>
        /// key names the reward type ("CashCnt", "Fans" + grade, "PersonToOpen"...), value is the
        /// amount or the id to open; the card's IdKey is key, value and source together.
        /// </summary>
        public void AddReward(string key, int value, string source)
        {
            GetRewardsList().Add(new QuestReward
            {
                Value = value,
                IdKey = key + value + source,
                Type = (QuestReward.RewardType)Enum.Parse(typeof(QuestReward.RewardType), key)
            });
        }

        public void ClaimReward(string idKey)
        {
            var rewards = GetRewardsList();
            var reward = rewards.Find(e => e.IdKey == idKey);
            if (reward == null)
                return;
            rewards.Remove(reward);
            ApplyChoosenData(reward);
        }

        public List<QuestReward> GetRewardsList()
        {
            return PlayerDataController.GetRewardsList();
        }

        public static void ApplyChoosenData(QuestReward reward)
        {
            switch (reward.Type)
            {
                case QuestReward.RewardType.CashCnt:
                    PlayerDataController.ChangeCashCnt(reward.Value);
                    break;
                case QuestReward.RewardType.PersonToOpen:
                    PlayerDataController.OpenPerson(reward.Value);
                    break;
                case QuestReward.RewardType.RoomToOpen:
                    PlayerDataController.OpenRoom(reward.Value);
                    break;
                case QuestReward.RewardType.ThemeToOpen:
                    PlayerDataController.OpenTheme(reward.Value);
                    break;
                default:
                    var grade = (PeopleGradeE)Enum.Parse(typeof(PeopleGradeE), reward.Type.ToString().Substring(4));
                    PlayerDataController.ChangeFansCnt(grade, reward.Value);
                    break;
            }
        }
    }
}
