/*
 * Serializable player progress: a pool of levels keyed by number with completion flags, unlock
 * pools for items and characters, the current and last played level numbers, and two version
 * stamps. A new instance builds the default pools and stamps the current versions. After loading,
 * SaveGameController discards data whose assemble version differs and otherwise calls
 * CheckForUpdates to add what newer schema versions expect. Every lookup matches levels by
 * LevelNumber, and a level counts as open once its completed flag is set. Several mutators call
 * SaveGameController.Instance.Save, which writes whatever object that controller holds.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Core;
using Assets.Scripts.Item;
using Assets.Scripts.Npc;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game.SaveGame
{
    [Serializable]
    public class SaveGameData
    {
        /// <summary>
        /// Schema version stamped into new saves; CheckForUpdates upgrades any stored
        /// currentVersion lower than this.
        /// </summary>
        const SaveVersionList    VERSION = SaveVersionList.v2;
        /// <summary>
        /// A stored currentAssembleVesion that differs from this value, whether higher or lower,
        /// makes Load discard the whole save. GenerateLevelPool also uses this value as a level
        /// number, so changing it renumbers that level.
        /// </summary>
        const int ASSEMBLE_VERSION = 10;
        
        /// <summary>
        /// Mirrors currentLevelNum when it is set through CurrentLevelNum; NextLevel advances only
        /// currentLevelNum.
        /// </summary>
        private int playedLevelNum;
        private int currentLevelNum;
        List<int> completedLevels;
        private List<SaveGameLevelData> levelPool;
        List<SaveGameItemData> itemPool;
        List<SaveGameCharacterData> characterPool;
        SaveVersionList currentVersion;
        int currentAssembleVesion;

        /// <summary>
        /// ResetSaveGameToDefault runs first and creates completedLevels and levelPool. It does not
        /// touch the item and character pools, so they are built here.
        /// </summary>
        public SaveGameData()
        {
            ResetSaveGameToDefault();
            completedLevels = new List<int>();

            itemPool = new List<SaveGameItemData>();
            GenerateItemPool();

            characterPool = new List<SaveGameCharacterData>();
            GenerateCharacterPool(); 

            currentVersion = VERSION;
            currentAssembleVesion = ASSEMBLE_VERSION;
        }

        /// <summary>
        /// Resets level progress only: the level pool is rebuilt with no level completed, the
        /// current level goes back to 0, and the data is saved. Items and characters keep their
        /// state.
        /// </summary>
        public void ResetSaveGameToDefault()
        {
            if (completedLevels != null)
            {
                // The old lists are cleared before being replaced, so any caller still holding a
                // previous list sees it empty.
                completedLevels.Clear();
            }
            completedLevels = new List<int>();
            if (levelPool != null)
            {
                levelPool.Clear();
            }
            levelPool = new List<SaveGameLevelData>();
            currentLevelNum = 0;
            GenerateLevelPool();
            SaveGameController.Instance.Save();
        }

        public List<SaveGameLevelData> LevelPool
        {
            get { return levelPool; }
        }

        /// <summary>
        /// Builds 21 entries: numbers 0 to 12 are the main levels and 13 to 20 the party levels.
        /// The number, not the variable name, sets the order, and every lookup matches on it.
        /// </summary>
        public void GenerateLevelPool()
        {
            var tutorial = new SaveGameLevelData(0, LevelManager.Levels.DevLv08Tutorial, "Flyer_House");
            levelPool.Add(tutorial);

            var startLevel = new SaveGameLevelData(1, LevelManager.Levels.Lvl01, "Flyer_House");
            levelPool.Add(startLevel);

            var level3 = new SaveGameLevelData(2, LevelManager.Levels.Lvl03Rancho, "Flyer_Biker");
            levelPool.Add(level3);

            var level5 = new SaveGameLevelData(3
                , LevelManager.Levels.Lvl05Vegas, "Flyer_Casino");
            levelPool.Add(level5);

            var level2 = new SaveGameLevelData(4, LevelManager.Levels.Lvl02Neon, "Flyer_Pool");
            levelPool.Add(level2);

            var devLevel10 = new SaveGameLevelData(5, LevelManager.Levels.DevLvl06Yacht, "Flyer_Boat");
            levelPool.Add(devLevel10);

            var devLevel7 = new SaveGameLevelData(6, LevelManager.Levels.DevLvl07Miami, "Flyer_Miami");
            levelPool.Add(devLevel7);

            var bus = new SaveGameLevelData(7, LevelManager.Levels.DevLv010Bus, "Flyer_Bus");
            levelPool.Add(bus);
			
            var level4 = new SaveGameLevelData(8, LevelManager.Levels.Lvl04SawmillP, "Flyer_OpenAir");
            levelPool.Add(level4);

            var level9 = new SaveGameLevelData(9, LevelManager.Levels.Lvl02Roof, "Flyer_Neon");
            levelPool.Add(level9);

            // ASSEMBLE_VERSION supplies this level's number, currently 10.
            var level8 = new SaveGameLevelData(ASSEMBLE_VERSION, LevelManager.Levels.DevLv09Halloween, "Flyer_Halloween");
            levelPool.Add(level8);

            var level11 = new SaveGameLevelData(11, LevelManager.Levels.DevLv011Campus, "Flyer_Campus");
            levelPool.Add(level11);

	        var level12 = new SaveGameLevelData(12, LevelManager.Levels.DevLv012Metro, "Flyer_Metro");
	        levelPool.Add(level12);
			//party levels
            var partyLevel1 = new SaveGameLevelData(13, LevelManager.Levels.DevLvl01Dirt, "Flyer_House");
            levelPool.Add(partyLevel1);

            var partyLevel2 = new SaveGameLevelData(14, LevelManager.Levels.DevLv012MetroBonus, "Flyer_House");
            levelPool.Add(partyLevel2);

            var partyLevel3 = new SaveGameLevelData(15, LevelManager.Levels.Lvl02NeonBonus, "Flyer_Biker");
            levelPool.Add(partyLevel3);

            var partyLevel4 = new SaveGameLevelData(16, LevelManager.Levels.Lvl04SawmillBonus, "Flyer_Casino");
            levelPool.Add(partyLevel4);

            var partyLevel5 = new SaveGameLevelData(17, LevelManager.Levels.Lvl05VegasBonus, "Flyer_Pool");
            levelPool.Add(partyLevel5);

            var partyLevel6 = new SaveGameLevelData(18, LevelManager.Levels.DevLvl06YachtBonus, "Flyer_Boat");
            levelPool.Add(partyLevel6);

            var partyLevel7 = new SaveGameLevelData(19, LevelManager.Levels.Lvl01Bonus, "Flyer_Miami");
            levelPool.Add(partyLevel7);

            var partyLevel8 = new SaveGameLevelData(20, LevelManager.Levels.DevLv09HalloweenBonus, "Flyer_Bus");
            levelPool.Add(partyLevel8);
        }

        /// <summary>
        /// Both starting items are created locked.
        /// </summary>
        public void GenerateItemPool()
        {
            itemPool.Add(new SaveGameItemData(ItemTemplate.ItemTidE.Baton));
            itemPool.Add(new SaveGameItemData(ItemTemplate.ItemTidE.BombWithRemoteControll));
        }

        public void GenerateCharacterPool()
        {
            characterPool.Add(new SaveGameCharacterData(NpcStatusData.PlayerTypeE.Common));
            // Only the Common character starts open; the other four start locked.
            characterPool[0].OpenCharacter();
            characterPool.Add(new SaveGameCharacterData(NpcStatusData.PlayerTypeE.Policeman));
            characterPool.Add(new SaveGameCharacterData(NpcStatusData.PlayerTypeE.Ninja));
            characterPool.Add(new SaveGameCharacterData(NpcStatusData.PlayerTypeE.Girl));
            characterPool.Add(new SaveGameCharacterData(NpcStatusData.PlayerTypeE.Woodman));
        }

        /// <summary>
        /// Marks every entry whose number equals currentLevelNum as completed; it neither advances
        /// the level nor saves, the same as CompleteLevel().
        /// </summary>
        public void CompleteCurrentLevel()
        {
            levelPool.ForEach(delegate(SaveGameLevelData e)
            {
                if (e.LevelNumber == currentLevelNum)
                {
                    e.CompleteLevel();
                }
            });
        }

        /// <summary>
        /// Every matching entry is opened, and the file is saved even if no entry matched.
        /// </summary>
        public void OpenItem(ItemTemplate.ItemTidE tid)
        {
            itemPool.ForEach(delegate(SaveGameItemData e)
            {
                if (e.ItemTid == tid)
                {
                    e.OpenItem();
                }
            });
            SaveGameController.Instance.Save();
        }

        public void OpenCharacter(NpcStatusData.PlayerTypeE type)
        {
            characterPool.ForEach(delegate(SaveGameCharacterData e)
            {
                if (e.CharacterType == type)
                {
                    e.OpenCharacter();
                }
            });
            SaveGameController.Instance.Save();
        }

        /// <summary>
        /// Returns the first matching entry's flag, and false for an item that is not in the pool.
        /// </summary>
        public bool IsOpenItem(ItemTemplate.ItemTidE tid)
        {
            foreach (SaveGameItemData item in itemPool)
            {
                if (item.ItemTid == tid)
                {
                    return item.IsOpen;
                }
            }
            return false;
        }

        public bool IsOpenCharacter(NpcStatusData.PlayerTypeE type)
        {
            foreach (SaveGameCharacterData item in characterPool)
            {
                if (item.CharacterType == type)
                {
                    return item.IsOpen;
                }
            }
            return false;
        }

        /// <summary>
        /// Example: for a v1 save this calls UpdateSaveGameData, which runs UpdateToVersion2 and
        /// recurses into CheckForUpdates. That inner call sees v2 and stops, and the save here then
        /// writes the upgraded pool.
        /// </summary>
        public void CheckForUpdates()
        {
            if (currentVersion < VERSION)
            {
                UpdateSaveGameData();
                SaveGameController.Instance.Save();
            }
        }

        void UpdateSaveGameData()
        {
            switch (currentVersion)
            {
                case SaveVersionList.def:
                case SaveVersionList.v1:
                    UpdateToVersion2();
			        break;
            }
            // Re-checking after each step lets several upgrade cases run in turn until
            // currentVersion reaches VERSION. Each version below VERSION therefore needs a case
            // that raises currentVersion, or the recursion never stops.
            CheckForUpdates();
        }

        /// <summary>
        /// Raises the version first, saves, then appends party levels 14 to 20; level 13 is not
        /// added here. The outer CheckForUpdates saves again, so the added levels reach the file.
        /// </summary>
        void UpdateToVersion2()
        {
            Debug.Log("UpdateToVersion2");
            currentVersion = SaveVersionList.v2;
            SaveGameController.Instance.Save();

            var partyLevel2 = new SaveGameLevelData(14, LevelManager.Levels.DevLv012MetroBonus, "Flyer_House");
            levelPool.Add(partyLevel2);
            var partyLevel3 = new SaveGameLevelData(15, LevelManager.Levels.Lvl02NeonBonus, "Flyer_Biker");
            levelPool.Add(partyLevel3);

            var partyLevel4 = new SaveGameLevelData(16, LevelManager.Levels.Lvl04SawmillBonus, "Flyer_Casino");
            levelPool.Add(partyLevel4);

            var partyLevel5 = new SaveGameLevelData(17, LevelManager.Levels.Lvl05VegasBonus, "Flyer_Pool");
            levelPool.Add(partyLevel5);

            var partyLevel6 = new SaveGameLevelData(18, LevelManager.Levels.DevLvl06YachtBonus, "Flyer_Boat");
            levelPool.Add(partyLevel6);

            var partyLevel7 = new SaveGameLevelData(19, LevelManager.Levels.Lvl01Bonus, "Flyer_Miami");
            levelPool.Add(partyLevel7);

            var partyLevel8 = new SaveGameLevelData(20, LevelManager.Levels.DevLv09HalloweenBonus, "Flyer_Bus");
            levelPool.Add(partyLevel8);
        }

        /// <summary>
        /// True for any mismatch, older or newer; Load then replaces the data with a fresh default.
        /// </summary>
        public bool NeedRewriteSavegameAndLoosAllProgress()
        {
            if(currentAssembleVesion == ASSEMBLE_VERSION)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Example: with currentLevelNum 3, levels 3 and 4 are marked completed and the current
        /// level becomes 4, so the next level shows as open. No save happens here.
        /// </summary>
        public void NextLevel()
        {
            CompleteLevel();
            currentLevelNum += 1;
            CompleteLevel();
            Debug.Log("NextLevel=" + currentLevelNum);
        }

        /// <summary>
        /// Levels.Random is returned when no entry carries the current number.
        /// </summary>
        public LevelManager.Levels GetLevel()
        {
            foreach (SaveGameLevelData saveGameLevel in levelPool)
            {
                if (saveGameLevel.LevelNumber == currentLevelNum)
                {
                    return saveGameLevel.Level;
                }
            }
            return LevelManager.Levels.Random;
        }
        
        public void CompleteLevel()
        {
            foreach (SaveGameLevelData saveGameLevel in levelPool)
            {
                if (saveGameLevel.LevelNumber == currentLevelNum)
                {
                    saveGameLevel.CompleteLevel();
                }
            }
        }

        public void CompleteLevel(int num)
        {
            foreach (SaveGameLevelData saveGameLevel in levelPool)
            {
                if (saveGameLevel.LevelNumber == num)
                {
                    saveGameLevel.CompleteLevel();
                }
            }
        }

        /// <summary>
        /// Open means the completed flag is set, which is how NextLevel and CompleteLevel(int)
        /// unlock levels; any entry with this level value counts.
        /// </summary>
        public bool IsLevelOpen(LevelManager.Levels level)
        {
            foreach (SaveGameLevelData saveGameLevel in levelPool)
            {
                if (saveGameLevel.Level == level && saveGameLevel.IsCompleted)
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsLevelOpen(int level)
        {
            foreach (SaveGameLevelData saveGameLevel in levelPool)
            {
                if (saveGameLevel.LevelNumber == level && saveGameLevel.IsCompleted)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the live list, so changes made by callers alter the saved data.
        /// </summary>
        public List<SaveGameLevelData> GetLevelPool()
        {
            return levelPool;
        }

        public int CurrentLevelNum
        {
            get
            {
                return currentLevelNum;
            }
            // Setting the current level also records it as the played level.
            set
            {
                currentLevelNum = value;
                PlayedLevelNum = value;
            }
        }

        public int PlayedLevelNum
        {
            get { return playedLevelNum; }
            set
            {
                playedLevelNum = value;
            }
        }

        /// <summary>
        /// Returns null when nothing matches, whereas FindLevelData returns a placeholder.
        /// </summary>
        public SaveGameLevelData GetCurrentLevelData()
        {
            foreach (SaveGameLevelData saveGameLevel in levelPool)
            {
                if (saveGameLevel.LevelNumber == currentLevelNum)
                {
                    return saveGameLevel;
                }
            }
            return null;
        }

        /// <summary>
        /// The placeholder is a new entry numbered 0 with Lvl01 that is not added to the pool;
        /// callers cannot tell it from the tutorial by number alone.
        /// </summary>
        public SaveGameLevelData FindLevelData(int index)
        {
            foreach (SaveGameLevelData data in levelPool)
            {
                if (data.LevelNumber == index)
                {
                    return data;
                }
            }
            return SaveGameLevelData.NullSaveGameLevelData();
        }

        /// <summary>
        /// The published file id becomes the level number and is skipped if any entry already uses
        /// it, including the built-in numbers 0 to 20. The new entry starts not completed and is
        /// not saved here.
        /// </summary>
        public void AddWorkshopLevel(int publishedFileId)
        {
            foreach (SaveGameLevelData saveGameLevelData in levelPool)
            {
                if (saveGameLevelData.LevelNumber == publishedFileId)
                {
                    return;
                }
            }

            Debug.Log("Save game AddWorkshopLevel"+publishedFileId);


            var workshopLevel = new SaveGameLevelData(publishedFileId, LevelManager.Levels.CustomLevel, "Flyer_Bus");
            levelPool.Add(workshopLevel);
            
        }

        /// <summary>
        /// Order matters: CheckForUpdates compares these values with &lt;, so new versions must go
        /// at the end.
        /// </summary>
        public enum SaveVersionList
        {
            def,
            v1,
            v2
        }
    }
}
