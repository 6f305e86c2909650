// Stand-in for the PixelCrushers Dialogue System: its Lua environment (run by the MoonSharp interpreter),
// DialogueLua's variable/actor/location tables and the quest log kept in the Item (alias Quest) table.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using MoonSharp.Interpreter;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public static class Lua
    {
        /// <summary>The value a Lua chunk returned.</summary>
        public struct Result
        {
            private readonly DynValue _v;
            public Result(DynValue value) { _v = value; }

            public bool IsNull { get { return _v == null || _v.IsNil(); } }
            public string AsString
            {
                get
                {
                    if (IsNull) return string.Empty;
                    if (_v.Type == DataType.Boolean) return _v.Boolean ? "true" : "false";
                    return _v.CastToString() ?? _v.ToPrintString();
                }
            }
            public bool AsBool
            {
                get
                {
                    if (IsNull) return false;
                    if (_v.Type == DataType.Boolean) return _v.Boolean;
                    if (_v.Type == DataType.Number) return _v.Number != 0;
                    return _v.Type == DataType.String && string.Equals(_v.String.Trim(), "true", StringComparison.OrdinalIgnoreCase);
                }
            }
            public int AsInt { get { return (int)Number; } }

            private double Number
            {
                get
                {
                    double d;
                    if (IsNull) return 0;
                    if (_v.Type == DataType.Number) return _v.Number;
                    if (_v.Type == DataType.Boolean) return _v.Boolean ? 1 : 0;
                    return _v.Type == DataType.String && double.TryParse(_v.String, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
                }
            }
        }

        private static Script _env;

        /// <summary>One shared Lua state with the Variable, Actor, Item (= Quest) and Location tables,
        /// seeded from the master database when first used.</summary>
        internal static Script Env
        {
            get
            {
                if (_env != null) return _env;
                // MoonSharp takes the engine stand-in's UnityEngine types for Unity and prints a failed
                // Unity script-loader set-up when it first starts; that line is kept off the console.
                var console = Console.Out;
                Console.SetOut(System.IO.TextWriter.Null);
                try { _env = new Script(CoreModules.Preset_SoftSandbox); }
                finally { Console.SetOut(console); }
                _env.Globals["Variable"] = new Table(_env);
                _env.Globals["Actor"] = new Table(_env);
                _env.Globals["Location"] = new Table(_env);
                var items = new Table(_env);
                _env.Globals["Item"] = items;
                _env.Globals["Quest"] = items;
                DialogueManager.MasterDatabase.AddToLua();
                return _env;
            }
        }

        internal static Table Table(string name) { return Env.Globals.Get(name).Table; }

        public static Result Run(string luaCode)
        {
            if (string.IsNullOrWhiteSpace(luaCode)) return new Result(DynValue.Nil);
            try
            {
                return new Result(Env.DoString(luaCode));
            }
            catch (Exception e)
            {
                Debug.LogError("Dialogue System: Lua code '" + luaCode + "' threw exception '" + e.Message + "'");
                return new Result(DynValue.Nil);
            }
        }

        /// <summary>An empty condition is true, as in the Dialogue System.</summary>
        public static bool IsTrue(string luaCondition)
        {
            return string.IsNullOrWhiteSpace(luaCondition) || Run("return " + luaCondition).AsBool;
        }
    }

    public static class DialogueLua
    {
        public static Lua.Result GetVariable(string variable) { return new Lua.Result(Lua.Table("Variable").Get(Index(variable))); }
        public static void SetVariable(string variable, object value) { Lua.Table("Variable").Set(Index(variable), ToLua(value)); }
        public static bool DoesVariableExist(string variable) { return !Lua.Table("Variable").Get(Index(variable)).IsNil(); }

        public static Lua.Result GetLocationField(string location, string field)
        {
            var row = Lua.Table("Location").Get(Index(location));
            return new Lua.Result(row.Type == DataType.Table ? row.Table.Get(Index(field)) : DynValue.Nil);
        }

        public static void SetLocationField(string location, string field, object value) { Row("Location", location).Set(Index(field), ToLua(value)); }
        public static void SetActorField(string actor, string field, object value) { Row("Actor", actor).Set(Index(field), ToLua(value)); }

        /// <summary>A name as the Dialogue System indexes its Lua tables: anything but letters, digits and _ becomes _.</summary>
        internal static string Index(string name) { return Regex.Replace(name ?? string.Empty, @"[^\p{L}\p{Nd}_]", "_"); }

        /// <summary>The table's row for this name, made (with its Name) when missing.</summary>
        internal static Table Row(string table, string name)
        {
            var t = Lua.Table(table);
            var row = t.Get(Index(name));
            if (row.Type == DataType.Table) return row.Table;
            var made = new Table(Lua.Env);
            made.Set("Name", DynValue.NewString(name));
            t.Set(Index(name), DynValue.NewTable(made));
            return made;
        }

        internal static void AddMissing(string table, string name, Field field)
        {
            var t = Lua.Table(table);
            if (t.Get(Index(name)).IsNil()) t.Set(Index(name), FieldToLua(field));
        }

        internal static void AddAsset(string table, Asset asset)
        {
            var row = Row(table, asset.Name);
            foreach (var f in asset.fields)
                if (row.Get(Index(f.title)).IsNil()) row.Set(Index(f.title), FieldToLua(f));
        }

        private static DynValue FieldToLua(Field f)
        {
            double d;
            if (f == null) return DynValue.Nil;
            if (f.type == FieldType.Number)
                return DynValue.NewNumber(double.TryParse(f.value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0);
            if (f.type == FieldType.Boolean) return DynValue.NewBoolean(string.Equals(f.value, "true", StringComparison.OrdinalIgnoreCase));
            return DynValue.NewString(f.value ?? string.Empty);
        }

        private static DynValue ToLua(object value)
        {
            if (value == null) return DynValue.Nil;
            if (value is bool) return DynValue.NewBoolean((bool)value);
            if (value is Enum || value is string) return DynValue.NewString(value.ToString());
            var c = value as IConvertible;
            if (c != null && c.GetTypeCode() >= TypeCode.SByte && c.GetTypeCode() <= TypeCode.Decimal)
                return DynValue.NewNumber(c.ToDouble(CultureInfo.InvariantCulture));
            return DynValue.NewString(value.ToString());
        }
    }

    [Flags]
    public enum QuestState { Unassigned = 1, Active = 2, Success = 4, Failure = 8, Abandoned = 16 }

    /// <summary>Quest states live in Lua as Item["Quest_Name"].State ("unassigned", "active", ...).</summary>
    public static class QuestLog
    {
        public static List<string> GetAllQuests(QuestState flags)
        {
            var list = new List<string>();
            foreach (var p in Lua.Table("Item").Pairs)
            {
                if (p.Value.Type != DataType.Table || p.Value.Table.Get("Is_Item").CastToBool()) continue;
                var name = p.Value.Table.Get("Name").CastToString() ?? p.Key.CastToString();
                if ((GetQuestState(name) & flags) != 0) list.Add(name);
            }
            list.Sort(StringComparer.Ordinal);
            return list;
        }

        public static QuestState GetQuestState(string questName)
        {
            QuestState state;
            var row = Lua.Table("Item").Get(DialogueLua.Index(questName));
            var text = row.Type == DataType.Table ? row.Table.Get("State").CastToString() : null;
            return Enum.TryParse(text, true, out state) ? state : QuestState.Unassigned;
        }

        public static void SetQuestState(string questName, QuestState state)
        {
            // This stub only writes the State field in Lua; the Dialogue System's SetQuestState
            // also updates the quest tracker and tells quest-state listeners of the change.
            DialogueLua.Row("Item", questName).Set("State", DynValue.NewString(state.ToString().ToLowerInvariant()));
        }
    }
}
