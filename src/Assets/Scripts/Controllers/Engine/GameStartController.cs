/*
 * Starts a new game from the title screen, using the save data held by SaveGameController.
 * CheckSavegameAndStartNewGame asks before replacing a save that has opened level 1, while
 * CreateSaveGameAndStartNewGame resets or creates the save directly. Both end in StartNewGame,
 * which switches the menu to opening the game, rerolls the random seed, sets the player type,
 * zeroes the level counters and saves.
 */
using UnityEngine;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.SaveGame;
using Assets.Scripts.Core;
using Assets.Scripts.Npc;

namespace Assets.Scripts.Controllers.Engine
{
	public class GameStartController
	{
		private static GameStartController instance = new GameStartController();
		
		public static GameStartController Instance
		{
			get { return instance; }
		}
		
		public void CheckSavegameAndStartNewGame()
		{
			// A save with Lvl01 open shows the overwrite popup and returns without starting.
			// Otherwise a fresh save is created and the game starts.
			if (SaveGameController.Instance.SaveGameDataExists() && SaveGameController.Instance.GetSaveGameData().IsLevelOpen(LevelManager.Levels.Lvl01))
			{
				App.View.Gui.TitleScrn.rewriteSaveGamePopUp.Show();
			}
			else
			{
				SaveGameController.Instance.CreateNewSaveGameData();
				StartNewGame();
			}	
		}
		
		public void CreateSaveGameAndStartNewGame()
		{
			// Resets an existing save object to defaults instead of creating a new one.
			if (SaveGameController.Instance.SaveGameDataExists())
			{
				SaveGameController.Instance.GetSaveGameData().ResetSaveGameToDefault();
			}
			else
			{
				SaveGameController.Instance.CreateNewSaveGameData();
			}
		
			StartNewGame();
		}
		
		private void StartNewGame()
		{

			BrisaZoMainMenu.brisaZoAction = BrisaZoMainMenu.BrisaZoAction.OpenGame;
			MenuInputManager.Instance.SetMenuContext(null);
		
			GameController.RandomizeGameSeed();
		
			GameController.CurrentPlayerType = NpcStatusData.PlayerTypeE.Common;
			
			// Both counters go to 0 so play starts from the first level, and the save is written
			// straight after.
			SaveGameController.Instance.GetSaveGameData().CurrentLevelNum = 0;
			SaveGameController.Instance.GetSaveGameData().PlayedLevelNum = 0;	
			
			SaveGameController.Instance.Save();
			
			Debug.Log("start game GetCutSceneFromLevel="+SaveGameController.Instance.GetSaveGameData().PlayedLevelNum);
		}
		
	}
}
