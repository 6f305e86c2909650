// Stand-in for the PixelCrushers Dialogue System: the dialogue database classes, as plain data.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public enum FieldType { Text, Number, Boolean }

    [Serializable]
    public class Field
    {
        public string title;
        public string value;
        public FieldType type;

        public Field() { }
        public Field(string title, string value, FieldType type) { this.title = title; this.value = value; this.type = type; }
    }

    /// <summary>Anything in the database that keeps its data in a list of fields.</summary>
    [Serializable]
    public class Asset
    {
        public int id;
        public List<Field> fields = new List<Field>();

        public bool FieldExists(string title) { return fields.Exists(f => f.title == title); }

        /// <summary>The field with this title when it holds a value, else null.</summary>
        public Field AssignedField(string title)
        {
            var f = fields.Find(e => e.title == title);
            return f != null && !string.IsNullOrEmpty(f.value) ? f : null;
        }

        public string Name { get { return Value("Name"); } set { Put("Name", value, FieldType.Text); } }

        internal string Value(string title) { var f = fields.Find(e => e.title == title); return f != null ? f.value : null; }

        internal Field Put(string title, string value, FieldType type)
        {
            var f = fields.Find(e => e.title == title);
            if (f == null) fields.Add(f = new Field(title, value, type)); else f.value = value;
            return f;
        }

        internal int IntValue(string title) { int n; return int.TryParse(Value(title), out n) ? n : 0; }
    }

    [Serializable]
    public class Actor : Asset
    {
        public Texture2D portrait;
        public bool IsPlayer { get { return string.Equals(Value("IsPlayer"), "true", StringComparison.OrdinalIgnoreCase); } }
        public string LocalizedName { get { var f = AssignedField("Display Name"); return f != null ? f.value : Name; } }
    }

    [Serializable] public class Location : Asset { }

    /// <summary>An item or quest; a quest keeps its state in the "State" field.</summary>
    [Serializable] public class Item : Asset { }

    [Serializable]
    public class Variable : Asset
    {
        public FieldType Type
        {
            get { var f = fields.Find(e => e.title == "Initial Value"); return f != null ? f.type : FieldType.Text; }
            set { var f = fields.Find(e => e.title == "Initial Value") ?? Put("Initial Value", string.Empty, value); f.type = value; }
        }
    }

    [Serializable]
    public class Link
    {
        /// <summary>
        /// The library's link also keeps origin and destination conversation ids and the origin
        /// entry id; this stub keeps only the destination entry id.
        /// </summary>
        public int destinationDialogueID;
    }

    [Serializable]
    public class DialogueEntry : Asset
    {
        public string conditionsString = string.Empty;
        public string userScript = string.Empty;
        public List<Link> outgoingLinks = new List<Link>();

        public string Title { get { return Value("Title"); } }
        public int ActorID { get { return IntValue("Actor"); } }
        public int ConversantID { get { return IntValue("Conversant"); } }
    }

    [Serializable]
    public class Conversation : Asset
    {
        public List<DialogueEntry> dialogueEntries = new List<DialogueEntry>();

        public string Title { get { return Value("Title"); } }
        public DialogueEntry GetDialogueEntry(int dialogueEntryID) { return dialogueEntries.Find(e => e.id == dialogueEntryID); }
        public DialogueEntry GetFirstDialogueEntry() { return dialogueEntries.Count > 0 ? dialogueEntries[0] : null; }
    }

    public class DialogueDatabase : ScriptableObject
    {
        public List<Actor> actors = new List<Actor>();
        public List<Item> items = new List<Item>();
        public List<Location> locations = new List<Location>();
        public List<Variable> variables = new List<Variable>();
        public List<Conversation> conversations = new List<Conversation>();

        public Actor GetActor(int id) { return actors.Find(a => a.id == id); }
        public Actor GetActor(string actorName) { return actors.Find(a => a.Name == actorName); }
        public Location GetLocation(string locationName) { return locations.Find(l => l.Name == locationName); }
        public Variable GetVariable(string variableName) { return variables.Find(v => v.Name == variableName); }
        public Conversation GetConversation(int conversationID) { return conversations.Find(c => c.id == conversationID); }

        public DialogueEntry GetDialogueEntry(int conversationID, int dialogueEntryID)
        {
            var c = GetConversation(conversationID);
            return c != null ? c.GetDialogueEntry(dialogueEntryID) : null;
        }

        /// <summary>Variables of this database that Lua does not hold yet go into the Variable table.</summary>
        public void SyncVariables() { foreach (var v in variables) DialogueLua.AddMissing("Variable", v.Name, v.fields.Find(f => f.title == "Initial Value")); }

        /// <summary>Locations (and their fields) that Lua does not hold yet go into the Location table.</summary>
        public void SyncLocations() { foreach (var l in locations) DialogueLua.AddAsset("Location", l); }

        /// <summary>Puts the whole database into the Lua tables, keeping any value Lua already holds.</summary>
        internal void AddToLua()
        {
            SyncVariables();
            SyncLocations();
            foreach (var a in actors) DialogueLua.AddAsset("Actor", a);
            foreach (var i in items) DialogueLua.AddAsset("Item", i);
        }
    }

    /// <summary>Makes new database assets with the fields the Dialogue System gives them.</summary>
    public class Template
    {
        /// <summary>
        /// The library's template first adds all its default actor fields; this stub sets only Name
        /// and IsPlayer.
        /// </summary>
        public Actor CreateActor(int id, string name, bool isPlayer)
        {
            var a = new Actor { id = id, Name = name };
            a.Put("IsPlayer", isPlayer ? "True" : "False", FieldType.Boolean);
            return a;
        }

        public Location CreateLocation(int id, string name) { return new Location { id = id, Name = name }; }

        public Variable CreateVariable(int id, string name, string value)
        {
            var v = new Variable { id = id, Name = name };
            v.Put("Initial Value", value, FieldType.Text);
            return v;
        }
    }
}
