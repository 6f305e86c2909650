/*
 * Plain data for quest dialogs: a conversation's id, name and face, and a serializable message
 * record that links a conversation and a dialog by id, with a system-message kind and a timestamp
 * string.
 */
using System;
using Assets.Scripts.Windows.ThemeSelectionWindow;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;

namespace Assets.Scripts.Windows.QuestDialog
{
    public class DialogConversationData
    {
        public int Id;
        public string Name = string.Empty;
        public string FaceName = string.Empty;
    }

    [Serializable]
    public class DialogMessageData
    {
        public enum SystemMessageE
        {
            /// <summary>
            /// Zero is the default for an unset field, so an ordinary message needs no value here.
            /// </summary>
            No = 0,    
            LeftTheGroup=1,
            JoinedTheGroup=2,
            InvitedToTheChat=3
        }
        public int ConversationId;
        public int DialogId;
        public SystemMessageE SystemMessageType;

        public string Datatime = string.Empty;
    }
    
}
