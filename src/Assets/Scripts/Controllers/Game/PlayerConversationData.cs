/*
 * Serializable record of one conversation, keyed by its first message's id; the constructor also
 * stores that message as the first history entry.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Windows.QuestDialog;

namespace Assets.Scripts.Controllers.Game
{
    [Serializable]
    public class PlayerConversationData
    {
        public int ConversationId;

        public List<DialogMessageData> StepHistoryList = new List<DialogMessageData>();

        public PlayerConversationData(DialogMessageData data)
        {
            ConversationId = data.ConversationId;
            StepHistoryList.Add(data);
        }
    }
}
