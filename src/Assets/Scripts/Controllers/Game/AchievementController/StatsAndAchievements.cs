/*
 * Tracks gameplay counters and turns them into one-time achievement unlocks on a Unity component.
 * Game code reports events through the two OnGameStateChange overloads, which either increment or
 * overwrite one counter per EClientGameState value, but only while m_bStatsValid is true. Every
 * frame, Update runs StatsUpdate, which walks m_Achievements and compares each uncompleted entry's
 * counter with its needCount. Each entry that reaches its threshold plays a light effect and is
 * unlocked, and then the StoreStats hook runs. Storage, synchronisation and stat requests are
 * empty virtual hooks for subclasses, and the unique-item checks are passed through to the
 * UserStats singleton.
 */
using System;
using UnityEngine;

using Assets.Scripts.Controllers.Engine;

namespace Assets.Scripts.Controllers.Game.AchievementController
{
	/// <summary>
	/// The base class keeps all state in public fields, which the Unity inspector shows. Subclasses
	/// change behaviour by overriding the virtual hooks (StatsEnable, StatsUpdate, StoreStats,
	/// UnlockAchievement and the pass-through methods).
	/// </summary>
	public class StatsAndAchievements : MonoBehaviour
	{
		public bool m_bRequestedStats;

		/// <summary>
		/// Gate for both OnGameStateChange overloads. While it is false, reported events are thrown
		/// away rather than buffered, so anything reported before it turns true is lost.
		/// EvaluateAchievements does not check it, so counters written directly can still unlock
		/// entries.
		/// </summary>
		public bool m_bStatsValid;

		/// <summary>
		/// Dirty flag. It is set by both event handlers (even for a state with no matching case)
		/// and by UnlockAchievement, and nothing in this class clears it.
		/// </summary>
		public bool m_bStoreStats;


		//  achievement need values
		//
		public static int R_ACH_FINISH_1_GREEN_PARTY = 1;
		/// <summary>
		/// The m_Achievements field initializer copies these statics into each entry's needCount
		/// when the component is constructed. Changing a static afterwards leaves the thresholds of
		/// existing entries unchanged.
		/// </summary>
		public static int R_ACH_FINISH_1_BLUE_PARTY = 1;
		public static int R_ACH_FINISH_1_YELLOW_PARTY = 1;
		public static int R_ACH_FINISH_1_RED_PARTY = 1;
		public static int R_ACH_FINISH_1_VELVET_PARTY = 1;
		/// <summary>
		/// All three theme entries read the same NumCollectedThemes counter. For example, a value
		/// of 60 unlocks the 25 and 50 entries in the same pass but not the entry that needs 92.
		/// </summary>
		public static int R_ACH_COLLECT_25_THEMES = 25;
		public static int R_ACH_COLLECT_50_THEMES = 50;
		public static int R_ACH_COLLECT_ALL_THEMES = 92;
		public static int R_ACH_HIRE_ALL_GREEN_PERSONS = 13;
		public static int R_ACH_HIRE_ALL_BLUE_PERSONS = 8;
		public static int R_ACH_HIRE_ALL_YELLOW_PERSONS = 4;
		public static int R_ACH_HIRE_ALL_RED_PERSONS = 6;
		public static int R_ACH_HIRE_ALL_VELVET_PERSONS = 5;
		/// <summary>
		/// Both streak entries read NumSuccessPartiesInRow, which CancelSuccessfullPartyRow sets
		/// back to 0. The entry that needs 7 therefore requires seven SuccessParty increments with
		/// no reset in between.
		/// </summary>
		public static int R_ACH_MAKE_3_SUCCESSFULL_PARTY = 3;
		public static int R_ACH_MAKE_7_SUCCESSFULL_PARTY = 7;
		/// <summary>
		/// The level thresholds are compared with NumReachLevel, which the value overload can set
		/// directly. Reporting ReachLevel with 50 unlocks both the 25 and 50 entries in one frame,
		/// and the 100 entry stays locked.
		/// </summary>
		public static int R_ACH_REACH_25_LEVEL = 25;
		public static int R_ACH_REACH_50_LEVEL = 50;
		public static int R_ACH_REACH_100_LEVEL = 100;
		/// <summary>
		/// These share NumLikesForParty and are compared with &gt;=. A value of 300 unlocks the 100
		/// and 250 entries only.
		/// </summary>
		public static int R_ACH_GET_100_LIKES = 100;
		public static int R_ACH_GET_250_LIKES = 250;
		public static int R_ACH_GET_500_LIKES = 500;
		public static int R_ACH_GET_1000_LIKES = 1000;
		/// <summary>
		/// Most entries from here down need 1. A single event through the one-argument overload, or
		/// any value of 1 or more through the other overload, unlocks them.
		/// </summary>
		public static int R_ACH_MARENA_EYE = 1;
		public static int R_ACH_KEYFIN = 1;
		public static int R_ACH_QUINTEN_FAILED = 1;
		public static int R_ACH_MEREDITH_DONE = 1;
		public static int R_ACH_ARCUS_DONE = 1;
		public static int R_ACH_MARENA_DONE = 1;
		public static int R_ACH_TYLER_DONE = 1;
		public static int R_ACH_SETH_DONE = 1;
		public static int R_ACH_PRIS_DONE = 1;
		public static int R_ACH_MARENA_SETH_DONE = 1;
		public static int R_ACH_ROSES_DONE = 1;
		public static int R_ACH_GIGASETH = 1;
		public static int R_ACH_SETH_FINAL = 1;
		public static int R_ACH_MARENA_FINAL = 1;
		public static int R_ACH_TOP_DISAPOINT = 1;
		public static int R_ACH_TOP_COST = 1;
		public static int R_ACH_TOP_PROFIT = 1;
		public static int R_ACH_TOP_LIKE = 1;

		/// <summary>
		/// Serializable so Unity can show and save the m_Achievements array on the component; its
		/// public fields are the serialized data.
		/// </summary>
		[Serializable]
		public class Achievement_t
		{
			public string name;
			public Achievement id;

			public string description;

			/// <summary>
			/// The only guard against repeat unlocks. EvaluateAchievements skips entries that have
			/// it set, and UnlockAchievement returns early on them. It starts false in the
			/// constructor, and nothing in this class resets it.
			/// </summary>
			public bool completed;
			/// <summary>
			/// An entry unlocks when its counter is greater than or equal to this value. A
			/// needCount of 0 or less would unlock on the first Update with no events at all,
			/// because every counter starts at 0.
			/// </summary>
			public int needCount;

			public Achievement_t(Achievement id, string name , string desc,int need)
			{
				this.id = id;
				this.name = name;
				this.description = desc;						
				this.needCount = need;
				this.completed = false;
			}
		}

		/// <summary>
		/// Holds only a name.
		/// </summary>
		public class Stat_t
		{
			public string name;

			public Stat_t(string name)
			{
				this.name = name;
			}
		}

		public int totalCompleteAllAchievements = 0;

		public ulong steamPlayerId = 0;
		
		/// <summary>
		/// Counts unlocks made by this instance. Only UnlockAchievement raises it, and its
		/// completed guard limits each entry to one increment.
		/// </summary>
		public int totalAchievements = 0;

		/// <summary>
		/// Counters read by EvaluateAchievements. Each one is fed by the EClientGameState member of
		/// the matching name, and several entries may read the same counter.
		/// </summary>
		[Header("Achievement Stats")]
		public int NumGreenPartyFinished = 0;
		public int NumBluePartyFinished = 0;
		public int NumYellowPartyFinished = 0;
		public int NumRedPartyFinished = 0;
		public int NumVelvetPartyFinished = 0;
		public int NumCollectedThemes = 0;
		public int NumCollectedGreenPersons = 0;
		public int NumCollectedBluePersons = 0;
		public int NumCollectedYellowPersons = 0;
		public int NumCollectedRedPersons = 0;
		public int NumCollectedVelvetPersons = 0;
		public int NumSuccessPartiesInRow = 0;
		public int NumReachLevel = 0;
		public int NumLikesForParty = 0;
		public int NumMarenaEyeCounter = 0;
		public int NumArcusSuccess = 0;
		public int NumMarenaSuccess = 0;
		public int NumSethSuccess = 0;
		public int NumPrisSuccess = 0;
		public int NumMarenaSethSuccess = 0;
		public int NumGigasethSuccess = 0;
		public int NumSethFinal = 0;
		public int NumMarenaFinal = 0;
		public int NumKeyfFailed = 0;
		public int NumMeredithSuccess = 0;
		public int NumQuintenFailed = 0;
		public int NumTylerSuccess = 0;
		public int NumRosesSuccess = 0;

		public int NumTopDisapoint = 0;
		public int NumTopCost = 0;
		public int NumTopProfit = 0;
		public int NumTopLike = 0;

		/// <summary>
		/// Adds one to the counter matched to the state. A state with no case changes no counter
		/// but still sets m_bStoreStats. Increments are unchecked int arithmetic, so they wrap at
		/// int.MaxValue.
		/// </summary>
		public void OnGameStateChange(EClientGameState eNewState)
		{
			// Returning here also skips the dirty flag, so a dropped event leaves no trace.
			if (!this.m_bStatsValid) return;
			switch (eNewState)
			{
				case EClientGameState.FinishGreenParty:
					++NumGreenPartyFinished;
					break;
				case EClientGameState.FinishBlueParty:
					++NumBluePartyFinished;
					break;
				case EClientGameState.FinishYellowParty:
					++NumYellowPartyFinished;
					break;
				case EClientGameState.FinishRedParty:
					++NumRedPartyFinished;
					break;
				case EClientGameState.FinishVelvetParty:
					++NumVelvetPartyFinished;
					break;
				case EClientGameState.CollectTheme:
					++NumCollectedThemes;
					break;
				case EClientGameState.CollectGreenPerson:
					++NumCollectedGreenPersons;
					break;
				case EClientGameState.CollectBluePerson:
					++NumCollectedBluePersons;
					break;
				case EClientGameState.CollectYellowPerson:
					++NumCollectedYellowPersons;
					break;
				case EClientGameState.CollectRedPerson:
					++NumCollectedRedPersons;
					break;
				case EClientGameState.CollectVelvetPerson:
					++NumCollectedVelvetPersons;
					break;
				case EClientGameState.SuccessParty:
					++NumSuccessPartiesInRow;
					break;
				case EClientGameState.ReachLevel:
					++NumReachLevel;
					break;
				case EClientGameState.LikesForParty:
					++NumLikesForParty;
					break;
				case EClientGameState.MarenaEyeCounter:
					++NumMarenaEyeCounter;
					break;
				case EClientGameState.KeyfQuestFailed:
					++NumKeyfFailed;
					break;
				case EClientGameState.QuintenFailed:
					++NumQuintenFailed;
					break;
				case EClientGameState.MeredithSuccess:
					++NumMeredithSuccess;
					break;
				case EClientGameState.ArcusSuccess:
					++NumArcusSuccess;
					break;
				case EClientGameState.MarenaSuccess:
					++NumMarenaSuccess;
					break;
				case EClientGameState.TylerSuccess:
					++NumTylerSuccess;
					break;
				case EClientGameState.SethSuccess:
					++NumSethSuccess;
					break;
				case EClientGameState.PrisSuccess:
					++NumPrisSuccess;
					break;
				case EClientGameState.MarenaSethSuccess:
					++NumMarenaSethSuccess;
					break;
				case EClientGameState.RosesSuccess:
					++NumRosesSuccess;
					break;
				case EClientGameState.GigasethSuccess:
					++NumGigasethSuccess;
					break;
				case EClientGameState.SethFinal:
					++NumSethFinal;
					break;
				case EClientGameState.MarenaFinal:
					++NumMarenaFinal;
					break;

				case EClientGameState.TopDisapoint:
					++NumTopDisapoint;
					break;
				case EClientGameState.TopCost:
					++NumTopCost;
					break;
				case EClientGameState.TopProfit:
					++NumTopProfit;
					break;
				case EClientGameState.TopLike:
					++NumTopLike;
					break;


				default:
					break;
			}

			// This runs after the switch, so every accepted call marks stats for storing, whether
			// or not a counter changed.
			m_bStoreStats = true;
		}

		/// <summary>
		/// Overwrites the counter instead of incrementing it, for totals known at once, such as a
		/// level or a like count. It can also lower a counter; for example, SuccessParty with 0
		/// clears the streak. A lower value never re-locks an entry, because completed is not
		/// cleared.
		/// </summary>
		public void OnGameStateChange(EClientGameState eNewState, int value)
		{
			if (!this.m_bStatsValid) return;
			switch (eNewState)
			{
				case EClientGameState.FinishGreenParty:
					NumGreenPartyFinished = value;
					break;
				case EClientGameState.FinishBlueParty:
					NumBluePartyFinished = value;
					break;
				case EClientGameState.FinishYellowParty:
					NumYellowPartyFinished = value;
					break;
				case EClientGameState.FinishRedParty:
					NumRedPartyFinished = value;
					break;
				case EClientGameState.FinishVelvetParty:
					NumVelvetPartyFinished = value;
					break;
				case EClientGameState.CollectTheme:
					NumCollectedThemes = value;
					break;
				case EClientGameState.CollectGreenPerson:
					NumCollectedGreenPersons = value;
					break;
				case EClientGameState.CollectBluePerson:
					NumCollectedBluePersons = value;
					break;
				case EClientGameState.CollectYellowPerson:
					NumCollectedYellowPersons = value;
					break;
				case EClientGameState.CollectRedPerson:
					NumCollectedRedPersons = value;
					break;
				case EClientGameState.CollectVelvetPerson:
					NumCollectedVelvetPersons = value;
					break;
				case EClientGameState.SuccessParty:
					NumSuccessPartiesInRow = value;
					break;
				case EClientGameState.ReachLevel:
					NumReachLevel = value;
					break;
				case EClientGameState.LikesForParty:
					NumLikesForParty = value;
					break;
				case EClientGameState.MarenaEyeCounter:
					NumMarenaEyeCounter = value;
					break;
				case EClientGameState.KeyfQuestFailed:
					NumKeyfFailed = value;
					break;
				case EClientGameState.QuintenFailed:
					NumQuintenFailed = value;
					break;
				case EClientGameState.MeredithSuccess:
					NumMeredithSuccess = value;
					break;
				case EClientGameState.ArcusSuccess:
					NumArcusSuccess = value;
					break;
				case EClientGameState.MarenaSuccess:
					NumMarenaSuccess = value;
					break;
				case EClientGameState.TylerSuccess:
					NumTylerSuccess = value;
					break;
				case EClientGameState.SethSuccess:
					NumSethSuccess = value;
					break;
				case EClientGameState.PrisSuccess:
					NumPrisSuccess = value;
					break;
				case EClientGameState.MarenaSethSuccess:
					NumMarenaSethSuccess = value;
					break;
				case EClientGameState.RosesSuccess:
					NumRosesSuccess = value;
					break;
				case EClientGameState.GigasethSuccess:
					NumGigasethSuccess = value;
					break;
				case EClientGameState.SethFinal:
					NumSethFinal = value;
					break;
				case EClientGameState.MarenaFinal:
					NumMarenaFinal = value;
					break;

				case EClientGameState.TopDisapoint:
					NumTopDisapoint = value;
					break;
				case EClientGameState.TopCost:
					NumTopCost = value;
					break;
				case EClientGameState.TopProfit:
					NumTopProfit = value;
					break;
				case EClientGameState.TopLike:
					NumTopLike = value;
					break;

				default:
					break;
			}
			// Set even when the value equals the current counter or matches no case.
			m_bStoreStats = true;
		}

		/// <summary>
		/// Members take implicit int values from 0 in declaration order. Both switches match by
		/// member, so the order matters only to code that converts these to or from int.
		/// </summary>
		public enum EClientGameState : int
		{
			FinishGreenParty,
			FinishBlueParty,
			FinishYellowParty,
			FinishRedParty,
			FinishVelvetParty,
			CollectTheme,
			CollectGreenPerson,
			CollectBluePerson,
			CollectYellowPerson,
			CollectRedPerson,
			CollectVelvetPerson,
			SuccessParty,
			ReachLevel,
			LikesForParty,
			MarenaEyeCounter,
			KeyfQuestFailed,
			QuintenFailed,
			MeredithSuccess,
			ArcusSuccess,
			MarenaSuccess,
			TylerSuccess,
			SethSuccess,
			PrisSuccess,
			MarenaSethSuccess,
			RosesSuccess,
			GigasethSuccess,
			SethFinal,
			MarenaFinal,
			TopDisapoint,
			TopCost,
			TopProfit,
			TopLike
		}
		 
		/// <summary>
		/// Each Achievement_t's id selects its case in EvaluateAchievements. An id with no case
		/// there is never unlocked by that method.
		/// </summary>
		public enum Achievement : int
		{
			ACH_FINISH_1_GREEN_PARTY,
			ACH_FINISH_1_BLUE_PARTY,
			ACH_FINISH_1_YELLOW_PARTY,
			ACH_FINISH_1_RED_PARTY,
			ACH_FINISH_1_VELVET_PARTY,
			ACH_COLLECT_25_THEMES,
			ACH_COLLECT_50_THEMES,
			ACH_COLLECT_ALL_THEMES,
			ACH_HIRE_ALL_GREEN_PERSONS,
			ACH_HIRE_ALL_BLUE_PERSONS,
			ACH_HIRE_ALL_YELLOW_PERSONS,
			ACH_HIRE_ALL_RED_PERSONS,
			ACH_HIRE_ALL_VELVET_PERSONS,
			ACH_MAKE_3_SUCCESSFULL_PARTY,
			ACH_MAKE_7_SUCCESSFULL_PARTY,
			ACH_REACH_25_LEVEL,
			ACH_REACH_50_LEVEL,
			ACH_REACH_100_LEVEL,
			ACH_GET_100_LIKES,
			ACH_GET_250_LIKES,
			ACH_GET_500_LIKES,
			ACH_GET_1000_LIKES,
			ACH_MARENA_EYE,
			ACH_KEYFIN,
			ACH_QUINTEN_FAILED,
			ACH_MEREDITH_DONE,
			ACH_ARCUS_DONE,
			ACH_MARENA_DONE,
			ACH_TYLER_DONE,
			ACH_SETH_DONE,
			ACH_PRIS_DONE,
			ACH_MARENA_SETH_DONE,
			ACH_ROSES_DONE,
			ACH_GIGASETH,
			ACH_SETH_FINAL,
			ACH_MARENA_FINAL,
			ACH_TOP_DISAPOINT,
			ACH_TOP_COST,
			ACH_TOP_PROFIT,
			ACH_TOP_LIKE
		}

		
		/// <summary>
		/// Entry order is the order of evaluation, and so the order of unlocks within one frame.
		/// Unity loads values saved on a component in a scene or prefab over this initializer, so
		/// edits made here may not reach components that were already saved.
		/// </summary>
		[Header("Achievements")]
		public Achievement_t[] m_Achievements = new Achievement_t[] {
			new Achievement_t(Achievement.ACH_FINISH_1_GREEN_PARTY,"But a Green Rookie","Finish Green grade party", R_ACH_FINISH_1_GREEN_PARTY),
			new Achievement_t(Achievement.ACH_FINISH_1_BLUE_PARTY,"Don't Be Feeling Blue Tonight","\tFinish Blue grade party",R_ACH_FINISH_1_BLUE_PARTY),
			new Achievement_t(Achievement.ACH_FINISH_1_YELLOW_PARTY,"They Wear the Colour of Gold","Finish Yellow grade party", R_ACH_FINISH_1_YELLOW_PARTY),
			new Achievement_t(Achievement.ACH_FINISH_1_RED_PARTY,"Money Runs Red","\tFinish Red grade party",R_ACH_FINISH_1_RED_PARTY),
			new Achievement_t(Achievement.ACH_FINISH_1_VELVET_PARTY,"vVIP","Finish Velvet grade party",R_ACH_FINISH_1_VELVET_PARTY),

			new Achievement_t(Achievement.ACH_COLLECT_25_THEMES,"Trying to Avoid Bad Taste","Collect 25 party themes",R_ACH_COLLECT_25_THEMES),
			new Achievement_t(Achievement.ACH_COLLECT_50_THEMES,"The Deck of Art","Collect 50 party themes",R_ACH_COLLECT_50_THEMES),
			new Achievement_t(Achievement.ACH_COLLECT_ALL_THEMES,"Theme Park","\tCollect all party themes",R_ACH_COLLECT_ALL_THEMES),

			new Achievement_t(Achievement.ACH_HIRE_ALL_GREEN_PERSONS,"I Don't Pay You to Think!","Hire all Green grade personnel",R_ACH_HIRE_ALL_GREEN_PERSONS),
			new Achievement_t(Achievement.ACH_HIRE_ALL_BLUE_PERSONS,"No Openings","\tHire all Blue grade personnel",R_ACH_HIRE_ALL_BLUE_PERSONS),
			new Achievement_t(Achievement.ACH_HIRE_ALL_YELLOW_PERSONS,"I Can Afford Paying Them, You Know","Hire all Yellow grade personnel",R_ACH_HIRE_ALL_YELLOW_PERSONS),
			new Achievement_t(Achievement.ACH_HIRE_ALL_RED_PERSONS,"Minimum Wage Tip","\tHire all Red grade personnel",R_ACH_HIRE_ALL_RED_PERSONS),
			new Achievement_t(Achievement.ACH_HIRE_ALL_VELVET_PERSONS,"Schedule for a Year Ahead",	"Hire all Velvet grade personnel\t",R_ACH_HIRE_ALL_VELVET_PERSONS),

			new Achievement_t(Achievement.ACH_MAKE_3_SUCCESSFULL_PARTY,"The $treak","Throw three successful parties in a row",R_ACH_MAKE_3_SUCCESSFULL_PARTY),
			new Achievement_t(Achievement.ACH_MAKE_7_SUCCESSFULL_PARTY,"Seven Axes Luck","Throw seven successful parties in a row",R_ACH_MAKE_7_SUCCESSFULL_PARTY),

			new Achievement_t(Achievement.ACH_REACH_25_LEVEL,"Don't Mind Me, I'm Just a Tiny Businessman","Reach level 25",R_ACH_REACH_25_LEVEL),
			new Achievement_t(Achievement.ACH_REACH_50_LEVEL,"Respect Me, I'm an Entrepreneur","Reach level 50",R_ACH_REACH_50_LEVEL),
			new Achievement_t(Achievement.ACH_REACH_100_LEVEL,"Trust Me, I'm a Producer","Reach level one hundred",R_ACH_REACH_100_LEVEL),

			new Achievement_t(Achievement.ACH_GET_100_LIKES,"#as#tag W#ore","Get 100 likes during one party",R_ACH_GET_100_LIKES),
			new Achievement_t(Achievement.ACH_GET_250_LIKES,"Do I Buy Subscribers? xD","Get 250 likes during one party",R_ACH_GET_250_LIKES),
			new Achievement_t(Achievement.ACH_GET_500_LIKES,"InstaCat ;-]","Get 500 likes during one party",R_ACH_GET_500_LIKES),
			new Achievement_t(Achievement.ACH_GET_1000_LIKES,"They Call Me 'Mr. Million Views' B-)","Get 1k likes during one party",R_ACH_GET_1000_LIKES),
			
			new Achievement_t(Achievement.ACH_MARENA_EYE,"To Wet A Widow's Eye","After all, you learned what happened to Marena's eye",R_ACH_MARENA_EYE),
			new Achievement_t(Achievement.ACH_KEYFIN,"Are You Keyfin' Me?! >(","You have declined all Keyf's offers and did a coisa certa",R_ACH_KEYFIN),
			new Achievement_t(Achievement.ACH_QUINTEN_FAILED,"Stop BOSing Me Around","You have accepted all quests from Quinten Bos in one playthrough and failed all of them",R_ACH_QUINTEN_FAILED),
			new Achievement_t(Achievement.ACH_MEREDITH_DONE,"He's a Woman, She's a Man","You have accepted and completed all quests from Meredith Kinley in one playthrough and were surprised, weren't you?",R_ACH_MEREDITH_DONE),
			new Achievement_t(Achievement.ACH_ARCUS_DONE,"Everythin' Criss=)","You have completed all Arcus Poole quests and everythin' criss",R_ACH_ARCUS_DONE),
			new Achievement_t(Achievement.ACH_MARENA_DONE,"Her Wretched Fight","You have completed all Marena's quests and almost made her... happy",R_ACH_MARENA_DONE),
			new Achievement_t(Achievement.ACH_TYLER_DONE,"XXI Century's Robin Hood","You have completed all Scott Tyler's quests and still have no idea how to call the man",R_ACH_TYLER_DONE),
			new Achievement_t(Achievement.ACH_SETH_DONE,"Harris the Preserver","You have completed all Seth Harris's quests and got the WHEEL spinning",R_ACH_SETH_DONE),
			new Achievement_t(Achievement.ACH_PRIS_DONE,"Same Old Knees Up...","You have competed the tutorial, and still Pris weren't impressed",R_ACH_PRIS_DONE),
			new Achievement_t(Achievement.ACH_MARENA_SETH_DONE,"ZERO Tolerance","Complete all quests in the feud between Seth Harris and Marena",R_ACH_MARENA_SETH_DONE),
			new Achievement_t(Achievement.ACH_ROSES_DONE,"Upscale Bouquet","All Roses of Aho Bay are very impressed by your organizing skills",R_ACH_ROSES_DONE),
			new Achievement_t(Achievement.ACH_GIGASETH,"GIGASETh","Complete the Final Party",R_ACH_GIGASETH),
			new Achievement_t(Achievement.ACH_SETH_FINAL,"The Wheel Has Turned Fuller Circle","\tAho Bay is now the Party Capital of USA. Thanks to you, partymaker",R_ACH_SETH_FINAL),
			new Achievement_t(Achievement.ACH_MARENA_FINAL,"tic hacker","Aho Bay has lost all it's investment opportunities. But you've gained something totally awesome",R_ACH_MARENA_FINAL),

			new Achievement_t(Achievement.ACH_TOP_DISAPOINT,"Things Went South by the SouthWest","You threw the worst party of the month",R_ACH_TOP_DISAPOINT),
			new Achievement_t(Achievement.ACH_TOP_COST,"Raving Cat Has Gotten Fat","You threw the most expensive party of the month and completed the challenge quest from Pris McBride",R_ACH_TOP_COST),
			new Achievement_t(Achievement.ACH_TOP_PROFIT,"#CAPSLOCKALYPSE","You threw the #MOST #PROFITABLE #PARTYOFTHEMONTH",R_ACH_TOP_PROFIT),
			new Achievement_t(Achievement.ACH_TOP_LIKE,"A Pride of LYONs","Your threw the most like-able party of the month and completed the challenge quest from Edward Namhart",R_ACH_TOP_LIKE),
		};
				 

		/// <summary>
		/// Unity calls this once per frame while the component is enabled. Delegating to the
		/// virtual StatsUpdate lets a subclass replace the per-frame work.
		/// </summary>
		public void Update()
		{
			this.StatsUpdate();
		}

		/// <summary>
		/// Unity runs Awake before the first Update, so whatever StatsEnable sets up is in place
		/// before any evaluation.
		/// </summary>
		public void Awake()
		{
			StatsEnable();

		}

		public virtual void StatsEnable()
		{
		}

		/// <summary>
		/// Evaluation runs first so that any unlock in this frame has already set m_bStoreStats
		/// when StoreStats is called.
		/// </summary>
		public virtual void StatsUpdate()
		{
			EvaluateAchievements();
			StoreStats();
		}

		/// <summary>
		/// Polls every entry each frame instead of reacting to events. Trace: FinishGreenParty
		/// raises NumGreenPartyFinished from 0 to 1; on the next Update, 1 &gt;= 1, so the light
		/// plays and the entry is completed; later frames skip it.
		/// </summary>
		public void EvaluateAchievements()
		{
			foreach (var achId in m_Achievements)
			{
				// This skip keeps the light effect from replaying. It relies on UnlockAchievement
				// setting completed, so an override that did not set it would fire the lights on
				// every frame.
				if (achId.completed) continue;

				// There is no default case, so an entry whose id is not listed here is passed over
				// silently.
				switch (achId.id)
				{
					case Achievement.ACH_FINISH_1_GREEN_PARTY:
						if (NumGreenPartyFinished >= achId.needCount)
						{
							// The effect is triggered through the controller's Instance before
							// UnlockAchievement runs, so it plays whatever an override of
							// UnlockAchievement then does.
							AlienFXLightsController.Instance.PlayAchievement();
							UnlockAchievement(achId);
						}
						break;
					case Achievement.ACH_FINISH_1_BLUE_PARTY:
						if (NumBluePartyFinished >= achId.needCount)
						{
							AlienFXLightsController.Instance.PlayAchievement();
							UnlockAchievement(achId);
						}
						break;
					case Achievement.ACH_FINISH_1_YELLOW_PARTY:
						if (NumYellowPartyFinished >= achId.needCount)
						{
							AlienFXLightsController.Instance.PlayAchievement();
							UnlockAchievement(achId);
						}
						break;
					case Achievement.ACH_FINISH_1_RED_PARTY:
						if (NumRedPartyFinished >= achId.needCount)
						{
							AlienFXLightsController.Instance.PlayAchievement();
							UnlockAchievement(achId);
						}
						break;
					case Achievement.ACH_FINISH_1_VELVET_PARTY:
						if (NumVelvetPartyFinished >= achId.needCount)
						{
							AlienFXLightsController.Instance.PlayAchievement();
							UnlockAchievement(achId);
						}
						break;
					case Achievement.ACH_COLLECT_25_THEMES:
						// The same counter drives the next two cases; only needCount differs.
						if (NumCollectedThemes >= achId.needCount)
						{
							AlienFXLightsController.Instance.PlayAchievement();
							UnlockAchievement(achId);
						}
						break;
					case Achievement.ACH_COLLECT_50_THEMES:
						if (NumCollectedThemes >= achId.needCount)
						{
							AlienFXLightsController.Instance.PlayAchievement();
							UnlockAchievement(achId);
						}
						break;
					case Achievement.ACH_COLLECT_ALL_THEMES:
						if (NumCollectedThemes >= achId.needCount)
						{
							AlienFXLightsController.Instance.PlayAchievement();
							UnlockAchievement(achId);
						}
						break;

					case Achievement.ACH_HIRE_ALL_GREEN_PERSONS:
						if (NumCollectedGreenPersons >= achId.needCount)
						{
							AlienFXLightsController.Instance.PlayAchievement();
							UnlockAchievement(achId);

						}
						break;
					case Achievement.ACH_HIRE_ALL_BLUE_PERSONS:
						if (NumCollectedBluePersons >= achId.needCount)
						{
							AlienFXLightsController.Instance.PlayAchievement();
							UnlockAchievement(achId);
						}
						break;
					case Achievement.ACH_HIRE_ALL_YELLOW_PERSONS:
						if (NumCollectedYellowPersons >= achId.needCount)
						{
							AlienFXLightsController.Instance.PlayAchievement();
							UnlockAchievement(achId);
						}
						break;
					case Achievement.ACH_HIRE_ALL_RED_PERSONS:
						if (NumCollectedRedPersons >= achId.needCount)
						{
							AlienFXLightsController.Instance.PlayAchievement();
							UnlockAchievement(achId);
						}
						break;
					case Achievement.ACH_HIRE_ALL_VELVET_PERSONS:
						if (NumCollectedVelvetPersons >= achId.needCount)
						{
							AlienFXLightsController.Instance.PlayAchievement();
							UnlockAchievement(achId);
						}
						break;

					case Achievement.ACH_MAKE_3_SUCCESSFULL_PARTY:
						// Shares its counter with the 7-party case below. A reset by
						// CancelSuccessfullPartyRow does not undo an entry that is already
						// unlocked.
						if (NumSuccessPartiesInRow >= achId.needCount)
						{
							AlienFXLightsController.Instance.PlayAchievement();
							UnlockAchievement(achId);
						}
						break;
					case Achievement.ACH_MAKE_7_SUCCESSFULL_PARTY:
						if (NumSuccessPartiesInRow >= achId.needCount)
						{
							AlienFXLightsController.Instance.PlayAchievement();
							UnlockAchievement(achId);
						}
						break;

					case Achievement.ACH_REACH_25_LEVEL:
						// The three level cases differ only in needCount; a single ReachLevel
						// value can satisfy several of them at once.
						if (NumReachLevel >= achId.needCount) 
						{
							AlienFXLightsController.Instance.PlayAchievement();
							UnlockAchievement(achId);
						}
						break;
					case Achievement.ACH_REACH_50_LEVEL:
						if (NumReachLevel >= achId.needCount) {
							AlienFXLightsController.Instance.PlayAchievement();
							UnlockAchievement(achId);
						}
						break;
					case Achievement.ACH_REACH_100_LEVEL:
						if (NumReachLevel >= achId.needCount) {
							AlienFXLightsController.Instance.PlayAchievement();
							UnlockAchievement(achId);
						}
						break;
					
					case Achievement.ACH_GET_100_LIKES:
						// The four like cases read one counter, so their unlock order within a
						// frame follows the table order.
						if (NumLikesForParty >= achId.needCount) {
							AlienFXLightsController.Instance.PlayAchievement();
							UnlockAchievement(achId);
						}
						break;
					case Achievement.ACH_GET_250_LIKES:
						if (NumLikesForParty >= achId.needCount) {
							AlienFXLightsController.Instance.PlayAchievement();
							UnlockAchievement(achId);
						}
						break;
					case Achievement.ACH_GET_500_LIKES:
						if (NumLikesForParty >= achId.needCount) {
							AlienFXLightsController.Instance.PlayAchievement();
							UnlockAchievement(achId);
						}
						break;
					case Achievement.ACH_GET_1000_LIKES:
						if (NumLikesForParty >= achId.needCount) {
							AlienFXLightsController.Instance.PlayAchievement();
							UnlockAchievement(achId);
						}
						break;
						

					case Achievement.ACH_MARENA_EYE:
						if (NumMarenaEyeCounter >= achId.needCount) {
							AlienFXLightsController.Instance.PlayAchievement();
							UnlockAchievement(achId);
						}
						break;
						
					
					case Achievement.ACH_KEYFIN:
						// Reads NumKeyfFailed, which is fed by EClientGameState.KeyfQuestFailed.
						if (NumKeyfFailed >= achId.needCount) {
							AlienFXLightsController.Instance.PlayAchievement();
							UnlockAchievement(achId);
						}
						break;
					case Achievement.ACH_QUINTEN_FAILED:
						if (NumQuintenFailed >= achId.needCount) {
							AlienFXLightsController.Instance.PlayAchievement();
							UnlockAchievement(achId);
						}
						break;
					case Achievement.ACH_MEREDITH_DONE:
						if (NumMeredithSuccess >= achId.needCount) {
							AlienFXLightsController.Instance.PlayAchievement();
							UnlockAchievement(achId);
						}
						break;
					case Achievement.ACH_ARCUS_DONE:
						if (NumArcusSuccess >= achId.needCount) {
							AlienFXLightsController.Instance.PlayAchievement();
							UnlockAchievement(achId);
						}
						break;
					case Achievement.ACH_MARENA_DONE:
						if (NumMarenaSuccess >= achId.needCount) {
							AlienFXLightsController.Instance.PlayAchievement();
							UnlockAchievement(achId);
						}
						break;
					case Achievement.ACH_TYLER_DONE:
						if (NumTylerSuccess >= achId.needCount) {
							AlienFXLightsController.Instance.PlayAchievement();
							UnlockAchievement(achId);
						}
						break;
					case Achievement.ACH_SETH_DONE:
						if (NumSethSuccess >= achId.needCount) {
							AlienFXLightsController.Instance.PlayAchievement();
							UnlockAchievement(achId);
						}
						break;
					case Achievement.ACH_PRIS_DONE:
						if (NumPrisSuccess >= achId.needCount) {
							AlienFXLightsController.Instance.PlayAchievement();
							UnlockAchievement(achId);
						}
						break;
					case Achievement.ACH_MARENA_SETH_DONE:
						if (NumMarenaSethSuccess >= achId.needCount) {
							AlienFXLightsController.Instance.PlayAchievement();
							UnlockAchievement(achId);
						}
						break;
					case Achievement.ACH_ROSES_DONE:
						if (NumRosesSuccess >= achId.needCount) {
							AlienFXLightsController.Instance.PlayAchievement();
							UnlockAchievement(achId);
						}
						break;
					case Achievement.ACH_GIGASETH:
						if (NumGigasethSuccess >= achId.needCount) {
							AlienFXLightsController.Instance.PlayAchievement();
							UnlockAchievement(achId);
						}
						break;
					case Achievement.ACH_SETH_FINAL:
						if (NumSethFinal >= achId.needCount) {
							AlienFXLightsController.Instance.PlayAchievement();
							UnlockAchievement(achId);
						}
						break;
					case Achievement.ACH_MARENA_FINAL:
						if (NumMarenaFinal >= achId.needCount) {
							AlienFXLightsController.Instance.PlayAchievement();
							UnlockAchievement(achId);
						}
						break;



					
					case Achievement.ACH_TOP_DISAPOINT:
						if (NumTopDisapoint >= achId.needCount) {
							AlienFXLightsController.Instance.PlayAchievement();
							UnlockAchievement(achId);
						}
						break;
					case Achievement.ACH_TOP_COST:
		                if (NumTopCost >= achId.needCount) {
			                AlienFXLightsController.Instance.PlayAchievement();
			                UnlockAchievement(achId);
			                }
		                break;
					case Achievement.ACH_TOP_PROFIT:
						if (NumTopProfit >= achId.needCount) {
							AlienFXLightsController.Instance.PlayAchievement();
							UnlockAchievement(achId);
						}
						break;
					case Achievement.ACH_TOP_LIKE:
						if (NumTopLike >= achId.needCount) {
							AlienFXLightsController.Instance.PlayAchievement();
							UnlockAchievement(achId);
						}
						break;
					
				}
			}
		}

		/// <summary>
		/// Called every frame after evaluation. The base does nothing, so without an override
		/// m_bStoreStats stays true and nothing is written anywhere.
		/// </summary>
		public virtual void StoreStats()
		{
			;
		}

		/// <summary>
		/// Empty in the base, and not called from this class. Note that completed and
		/// totalAchievements are not reset here.
		/// </summary>
		public virtual void ClearAchievements()
		{

		}

		/// <summary>
		/// Returning early on a completed entry means totalAchievements counts each entry at most
		/// once, even when this is called directly as well as from EvaluateAchievements.
		/// </summary>
		public virtual void UnlockAchievement(Achievement_t achievement)
		{	
			if (achievement.completed) return;
			achievement.completed = true;	
			++totalAchievements;
			m_bStoreStats = true;			
			
		}


		/// <summary>
		/// Empty hook, not called from this class; it takes effect only if a subclass overrides it
		/// and some caller invokes it.
		/// </summary>
		public virtual void SynchronizeAchievements()
		{
			;
		}

		/// <summary>
		/// Empty hook with no caller in this class.
		/// </summary>
		public virtual void OnUserStatsReceivedMain()
		{
			;
		}

		/// <summary>
		/// Empty hook with no caller in this class.
		/// </summary>
		public virtual void RequestCurrentStats()
		{
			;
		}

		/// <summary>
		/// Forwards to the UserStats singleton and returns its result unchanged. It is virtual so a
		/// subclass can redirect it; the same pattern holds for each Add and Check method below.
		/// </summary>
		public virtual bool AddThemeForUnique(int id)
		{
			return UserStats.Instance.AddThemeForUnique(id);
		}

		public virtual bool AddArcusUniqueQuest(string id)
		{
			return UserStats.Instance.AddArcusUniqueQuest(id);
		}

		public virtual bool AddKeyfUniqueQuest(string id)
		{
			return UserStats.Instance.AddKeyfUniqueQuest(id);
		}

		public virtual bool AddMarenaUniqueQuest(string id)
		{
			return UserStats.Instance.AddMarenaUniqueQuest(id);
		}

		public virtual bool AddMarenaSethUniqueQuest(string id)
		{
			return UserStats.Instance.AddMarenaSethUniqueQuest(id);
		}

		public virtual bool AddPrisUniqueQuest(string id)
		{
			return UserStats.Instance.AddPrisUniqueQuest(id);
		}

		/// <summary>
		/// Like the theme check, this takes an int id, while the quest checks above take string
		/// ids.
		/// </summary>
		public virtual bool AddPersonForUnique(int id)
		{
			return UserStats.Instance.AddPersonForUnique(id);
		}

		/// <summary>
		/// Returns the singleton's answer directly; no counter here is changed by the call.
		/// </summary>
		public virtual bool CheckMarenaEye()
		{
			return UserStats.Instance.CheckMarenaEye();
		}

		/// <summary>
		/// Resets only the streak counter. It sets neither m_bStoreStats nor completed, and unlike
		/// the event handlers it works even while m_bStatsValid is false.
		/// </summary>
		public virtual void CancelSuccessfullPartyRow()
		{
			NumSuccessPartiesInRow = 0;
		}
	}
}
