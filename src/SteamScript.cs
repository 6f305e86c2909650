/*
 * At start, logs whether SteamManager is initialized and, only if it is, fetches
 * SteamStatsAndAchievements from the SteamController object.
 */
using UnityEngine;
using Steamworks;
using GameAnalyticsSDK;
using Assets.Scripts.Controllers.Game.AchievementController;

public class SteamScript : MonoBehaviour 
{ 
	SteamStatsAndAchievements steamStatsAndAchievements;

	void Start()
	{ 
		Debug.Log("SteamManager.Initialized=" + SteamManager.Initialized);

		if(SteamManager.Initialized)
		{
			steamStatsAndAchievements =  GameObject.Find("SteamController").GetComponent<SteamStatsAndAchievements>();
		}
	} 

}
