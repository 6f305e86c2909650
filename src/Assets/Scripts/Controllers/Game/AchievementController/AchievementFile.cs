/*
 * Holds the serializable containers used to save achievement progress locally. Achievement_File
 * bundles the per-achievement records keyed by the achievement enum, the named stat counters keyed
 * by string, and several int and string lists. Achievement_Save holds one achievement's text and
 * progress, and Achievement_Stat holds one named counter.
 */
using System.Collections.Generic;
using System;

namespace Assets.Scripts.Controllers.Game.AchievementController
{
/// <summary>
/// Achievement files for local saving
/// </summary>
[Serializable]
public class Achievement_File
{
	/// <summary>
	/// Keyed by the achievement enum, so each achievement has at most one saved record.
	/// </summary>
	public Dictionary<StatsAndAchievements.Achievement, Achievement_Save> g_achievements;
	public Dictionary<string, Achievement_Stat> g_stats;
	public List<int> g_themes;
	public List<int> g_persons;
	public List<string> g_marenaQuests;
	public List<string> g_arcusQuests;
	public List<string> g_prisQuests;
	public List<string> g_marenaSeth;
	public List<string> g_keyfQuests;

	/// <summary>
	/// Stores the given references as they are, so later changes to the caller's collections are
	/// also seen here.
	/// </summary>
	public Achievement_File(Dictionary<StatsAndAchievements.Achievement, Achievement_Save> dict, Dictionary<string, Achievement_Stat> stats, List<int> themes, List<int> persons,
		List<string> marenaQuests, List<string> arcusQuests, List<string> prisQuests, List<string> marenaSeth, List<string> keyfQuests)
	{
		g_achievements = dict;
		g_stats = stats;
		g_themes = themes;
		g_persons = persons;
		g_marenaQuests = marenaQuests;
		g_arcusQuests = arcusQuests;
		g_prisQuests = prisQuests;
		g_marenaSeth = marenaSeth;
		g_keyfQuests = keyfQuests;
	}
};

[Serializable]
public class Achievement_Save
{
	public StatsAndAchievements.Achievement id;
	public string name;
	public string description;
	public int progress;
	public int maxCount;
	public bool completed;

	/// <summary>
	/// The completed flag always starts false, even when count already equals maxcount. For
	/// example, count 5 with maxcount 5 still gives false until something sets it.
	/// </summary>
	public Achievement_Save(StatsAndAchievements.Achievement id, string name, string desc, int count, int maxcount)
	{
		this.id = id;
		this.name = name;
		progress = count;
		description = desc;
		maxCount = maxcount;
		completed = false;
	}
};

[Serializable]
public class Achievement_Stat
{
	public string name;
	public int progress;

	/// <summary>
	/// Pairs a stat name with its current counter value.
	/// </summary>
	public Achievement_Stat(string name, int count)
	{
		this.name = name;
		progress = count;
	}
};
}
