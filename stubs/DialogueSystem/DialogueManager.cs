// Stand-in for the PixelCrushers Dialogue System: DialogueManager, the Dialogue Manager component
// (DialogueSystemController), BaseDialogManager's message type and the NGUI dialogue UI component.
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public static class DialogueManager
    {
        private static DialogueDatabase _master;

        /// <summary>The database the game reads. No database asset ships, so it is read from the Resources
        /// text asset "DialogueDatabase" (the data classes as JSON) when there is one, else it is empty.</summary>
        public static DialogueDatabase MasterDatabase
        {
            get
            {
                if (_master != null) return _master;
                _master = new DialogueDatabase();
                var json = Resources.Load<TextAsset>("DialogueDatabase");
                if (json != null && !string.IsNullOrEmpty(json.text)) JsonConvert.PopulateObject(json.text, _master);
                return _master;
            }
        }

        /// <summary>Lua observers are never added here, so there is none to remove.</summary>
        public static void RemoveAllObservers() { }
    }

    /// <summary>The scene's "Dialogue Manager" component.</summary>
    public class DialogueSystemController : MonoBehaviour
    {
        public DialogueDatabase initialDatabase;

        private void Awake()
        {
            if (initialDatabase == null) initialDatabase = DialogueManager.MasterDatabase;
        }
    }

    public static class BaseDialogManager
    {
        /// <summary>A system message kind, compared with the game's own message enum by number:
        /// DISCONNECT is the one a chat's end posts (the game's LeftTheGroup, 1).</summary>
        public sealed class SystemMessageType
        {
            public static readonly SystemMessageType DISCONNECT = new SystemMessageType(1);
            private readonly int _value;
            private SystemMessageType(int value) { _value = value; }

            public static bool operator ==(Enum kind, SystemMessageType t) { return !ReferenceEquals(kind, null) && !ReferenceEquals(t, null) && Convert.ToInt32(kind) == t._value; }
            public static bool operator !=(Enum kind, SystemMessageType t) { return !(kind == t); }
        }
    }
}

namespace PixelCrushers.DialogueSystem.NGUI
{
    public class NGUIDialogueUI : MonoBehaviour { }
}
