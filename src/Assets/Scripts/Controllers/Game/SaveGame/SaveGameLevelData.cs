/*
 * Serializable record for one level slot: its number, level identifier, flyer name, completed
 * flag, best score, best time and the characters it was completed with. The Score and Time setters
 * keep only improvements, and the character list holds each non-Common type once.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Npc;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game.SaveGame
{
	[Serializable]
	public class SaveGameLevelData
	{
		private int levelNumber;

		private LevelManager.Levels level;
		private bool completed;

		private string flyerName;

		private int score;
		private int time;

		private List<NpcStatusData.PlayerTypeE> completedWithCharacter;
		private List<NpcStatusData.PlayerTypeE> completedWithCharacterNew;

		public SaveGameLevelData(int num, LevelManager.Levels lev, string flyer)
		{
			levelNumber = num;
			level = lev;
			flyerName = flyer;
			score = 0;
			time = 0;
			completedWithCharacter = new List<NpcStatusData.PlayerTypeE>();
			completedWithCharacterNew = new List<NpcStatusData.PlayerTypeE>();
		}
		public int LevelNumber
		{
			get
			{
				return levelNumber;
			}
		}
		public LevelManager.Levels Level
		{
			get
			{
				return level;
			}
		}

		public bool IsCompleted
		{
			get
			{
				return completed;
			}
		}
		public string FlyerName
		{
			get
			{
				return flyerName;
			}
		}

		public void CompleteLevel()
		{
			completed = true;
		}

		public int Score
		{
			get
			{
				return score;
			}
			set
			{
				// Score only rises; a lower value is ignored.
				if (value > score)
				{
					score = value;
				}
			}
		}
		public int Time
		{
			get
			{
				return time;
			}
			set
			{
				// The first value is taken whatever it is; after that only a positive value below
				// the stored one replaces it. For example, 90 then 75 keeps 75, and a later 0 is
				// ignored.
				if (time == 0)
				{
					time = value;
				}
				else if (value > 0 && value < time)
				{
					time = value;
				}
			}
		}
		public List<NpcStatusData.PlayerTypeE> CompletedWithCharacter
		{
			get
			{
				return completedWithCharacterNew;
			}
		}

		/// <summary>
		/// Copies the list without repeats, in first-seen order; the null check recreates a missing
		/// list before use.
		/// </summary>
		public List<NpcStatusData.PlayerTypeE> GetUniqueCompletedWithCharacterList()
		{
			if (completedWithCharacterNew == null)
			{
				completedWithCharacterNew = new List<NpcStatusData.PlayerTypeE>();
			}

			var uniqueList = new List<NpcStatusData.PlayerTypeE>();
			completedWithCharacterNew.ForEach(delegate(NpcStatusData.PlayerTypeE npc)
			{
				if (!uniqueList.Contains(npc))
				{
					uniqueList.Add(npc);
				}
			});
			return uniqueList; 
		}

		public void AddCompletedCharacter(NpcStatusData.PlayerTypeE npc)
		{
			if (completedWithCharacterNew == null)
			{
				completedWithCharacterNew = new List<NpcStatusData.PlayerTypeE>();
			}
			// Common is never recorded, and a type already present is not added again.
			if (npc.Equals(NpcStatusData.PlayerTypeE.Common))
			{
				return;
			}
			if (!completedWithCharacterNew.Contains(npc))
			{
				completedWithCharacterNew.Add(npc);
			}
		}

		public static SaveGameLevelData NullSaveGameLevelData()
		{
			return new SaveGameLevelData(0, LevelManager.Levels.Lvl01, string.Empty);
		}
	}
}
