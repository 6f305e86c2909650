/*
 * Marks a background object with the level it belongs to, defaulting to the open-air workshop.
 */
using Assets.Scripts.Controllers.Game;
using UnityEngine;

namespace Assets.Scripts.Workshop {
	public class WorkshopBackgroundMono: MonoBehaviour {
		public LevelManager.Levels LevelTid = LevelManager.Levels.OpenAirWorkshop;
	}
}
