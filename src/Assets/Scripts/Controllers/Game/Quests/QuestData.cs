/*
 * Describes one quest: its id, the dialog it uses, whether it is complete, and private sets of
 * start, complete and fail conditions, plus the event actions tied to its start, completion and
 * failure.
 */
using System.Collections.Generic;
using Assets.Scripts.Controllers.Game.Quests;
using Assets.Scripts.Core;

namespace Assets.Scripts.Controllers.Game.Quests
{
    public class QuestData
    {
        #region QuestConfigs
        public int Id;
        public int DialogId;
        public bool IsComplete;

        /// <summary>
        /// Conditions are grouped by ConditionData.ConditionE, so each condition type maps to its
        /// own list of ConditionData entries.
        /// </summary>
        private Dictionary<ConditionData.ConditionE, List<ConditionData>> _startConditionsList = new Dictionary<ConditionData.ConditionE, List<ConditionData>>();
        private Dictionary<ConditionData.ConditionE, List<ConditionData>> _completeConditionsList = new Dictionary<ConditionData.ConditionE, List<ConditionData>>();
        private Dictionary<ConditionData.ConditionE, List<ConditionData>> _failConditionsList = new Dictionary<ConditionData.ConditionE, List<ConditionData>>();
        private List<EventActionData> _onCompleteEventsList = new List<EventActionData>();
        private List<EventActionData> _onFailEventsList = new List<EventActionData>();
        private List<EventActionData> _onStartEventsList = new List<EventActionData>();
        #endregion
    }
}
