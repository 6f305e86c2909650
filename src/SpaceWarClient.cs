/*
 * Caches the scene's SteamStatsAndAchievements component whenever this behaviour is enabled; OnGUI
 * draws nothing.
 */
using UnityEngine;
using Steamworks;
using Assets.Scripts.Controllers.Game.AchievementController;

class SpaceWarClient : MonoBehaviour {
	private SteamStatsAndAchievements m_StatsAndAchievements;

	void OnEnable() {
		// Find the steam achievements object.
		m_StatsAndAchievements = FindObjectOfType<SteamStatsAndAchievements>();
	}

	void OnGUI() {
	}
}
