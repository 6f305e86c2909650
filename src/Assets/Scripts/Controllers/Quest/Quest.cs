using System;
using System.Collections.Generic;

namespace Assets.Scripts.Controllers.Quest
{
    /// <summary>
    /// A quest of the QuestsData table with its triggers and their progress, kept in the save.
    /// </summary>
    [Serializable]
    public class Quest
    {
        public int Id;
        public string Name;
        public bool IsComplete;
        public List<QuestTrigger> Triggers = new List<QuestTrigger>();

        public Quest(QuestsData row, Dictionary<int, QuestTriggers> triggers)
        {
            Id = row.id;
            Name = row.name;
            foreach (var id in row.triggers)
            {
                QuestTriggers trigger;
                if (triggers.TryGetValue(id, out trigger))
                    Triggers.Add(new QuestTrigger(trigger));
            }
        }

        /// <summary>
        /// Feeds the value to the open triggers of the type; true when every trigger is met.
        /// </summary>
        public bool Process(QuestTrigger.TriggerType type, int value, bool isMax, bool isChange)
        {
            foreach (var trigger in Triggers)
            {
                if (trigger.Type == type && !trigger.IsComplete)
                    trigger.Apply(value, isMax, isChange);
            }
            return Triggers.TrueForAll(e => e.IsComplete);
        }
    }
}
