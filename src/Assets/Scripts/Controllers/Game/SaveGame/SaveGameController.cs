/*
 * Owns the single in-memory SaveGameData and moves it to and from one binary file under the
 * persistent data path. Load reads the file through a binder that limits which types may be
 * rebuilt. It replaces the data with a fresh default when the assemble version differs or reading
 * fails, then runs the data's version upgrade. Save writes the held object back. SaveGameData's
 * own mutators call Save, so they rely on this instance holding the object being changed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using static Assets.Scripts.Item.ItemTemplate;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game.SaveGame
{
    public class SaveGameController
    {
        private static SaveGameController instance = new SaveGameController();

        SaveGameData saveGame;

        public static SaveGameController Instance
        {
            get
            {
                return instance;
            }
        }

        public void CreateNewSaveGameData()
        {
            saveGame = new SaveGameData();
            Save();
        }

        public SaveGameData GetSaveGameData()
        {
            if (saveGame == null)
            {
                saveGame = new SaveGameData();
            }
            return saveGame;
        }

        /// <summary>
        /// Reports only whether data is held in memory, not whether the file exists.
        /// </summary>
        public bool SaveGameDataExists()
        {
            return saveGame == null ? false : true;
        }

        public void Save()
        {
            if (saveGame == null)
            {
                return;
            }

            BinaryFormatter bf = new BinaryFormatter();
            string filePath = Application.persistentDataPath + "/savedGames.gd";
            // File.Create overwrites any earlier save at this path.
            FileStream file = File.Create(filePath);

            bf.Serialize(file, saveGame);
            file.Close();
        }

        public void Load()
        {
            try
            {
                // With no file, the held data is left as it was, which may be null until
                // GetSaveGameData creates one.
                if (File.Exists(Application.persistentDataPath + "/savedGames.gd"))
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Binder = new SaveGameBinder();
                    using (FileStream file = File.Open(Application.persistentDataPath + "/savedGames.gd", FileMode.Open))
                    {
                        saveGame = (SaveGameData)bf.Deserialize(file);
                    }

                    if (saveGame.NeedRewriteSavegameAndLoosAllProgress())
                    {
                        saveGame = new SaveGameData();
                    }
                    saveGame.CheckForUpdates();
                }
            }
            catch (Exception e)
            {
                Debug.Log("Load save game exception" + e);
                saveGame = new SaveGameData();
            }
        }

        public void CheckOpenAfterPartyLevels()
        {
            if (saveGame == null)
            {
                return;
            }

            // Once level 12 is completed, party levels 13 and 14 are marked completed, which
            // IsLevelOpen treats as unlocked. This repeats, with a save, on every call while level
            // 12 stays completed.
            foreach (SaveGameLevelData saveGameLevel in saveGame.GetLevelPool())
            {
                if (saveGameLevel.LevelNumber == 12 && saveGameLevel.IsCompleted)
                {
                    saveGame.CompleteLevel(13);
                    saveGame.CompleteLevel(14);
                    Save();
                }
            }
        }

        private sealed class SaveGameBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Resolves the type with its assembly name first, then by type name alone; a type
                // that is unresolved or not accepted throws, which stops deserialization.
                Type type = Type.GetType(typeName + ", " + assemblyName) ?? Type.GetType(typeName);
                if (type != null && IsAllowed(type))
                {
                    return type;
                }
                throw new SerializationException("Unexpected type in save game: " + typeName);
            }

            /// <summary>
            /// Accepts primitives, enums, strings and the four save record types, plus arrays and
            /// Lists whose element type is itself accepted. For example,
            /// List&lt;SaveGameLevelData&gt; passes but List&lt;object&gt; does not.
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                if (type.IsArray)
                {
                    return IsAllowed(type.GetElementType());
                }
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                {
                    return IsAllowed(type.GetGenericArguments()[0]);
                }
                return type.IsPrimitive
                    || type.IsEnum
                    || type == typeof(string)
                    || type == typeof(SaveGameData)
                    || type == typeof(SaveGameLevelData)
                    || type == typeof(SaveGameItemData)
                    || type == typeof(SaveGameCharacterData);
            }
        }
    }
}
