/*
 * Builds named game-server calls and queues them for delivery through one shared ServerRequest
 * instance. Init must run first: it creates a TurnRequest queue for the application server and
 * another for the error-log server. Until Init runs, every request is dropped. Each public static
 * method wraps its arguments in a Request with a type string and a response callback, then hands
 * it to SendRequest or SendErrorRequest. Replies come back as strings to the handlers at the
 * bottom. Three of those handlers set the shared CompleteLoadRequest flag back to true, and the
 * methods that queue requests for them clear it.
 */
using Assets.Scripts.AppData;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace App.Server
{
	public class ServerRequest
	{
		/// <summary>
		/// Created once by the static constructor; the private constructor keeps other code from
		/// making a second instance.
		/// </summary>
		private static readonly ServerRequest instance;

		/// <summary>
		/// Carries game requests to the application server; null until Init.
		/// </summary>
		private TurnRequest _turn;
		/// <summary>
		/// Carries only SendError requests, to the error-log server; null until Init.
		/// </summary>
		private TurnRequest _turnError;

		private string _uid = string.Empty;
		private string _oauth = string.Empty;
		private string _udid = string.Empty;

		private int _qid = 0;
		private string _sid = "session_id";

		/// <summary>
		/// Cleared when a request answered by LoginResponse, GetTemplatesResponse or
		/// FirstRequestResponse is queued, and set to true when any of those replies arrives. So
		/// with two such requests pending, it turns true after the first reply. Requests handled by
		/// UniversalResponse leave it untouched.
		/// </summary>
		public static bool CompleteLoadRequest = false;

		/// <summary>
		/// Copied into the Uid of every request that goes through SendRequest, so it must be set
		/// before a call such as SendComment if that request is to carry the text.
		/// </summary>
		public string comment = string.Empty;

		/// <summary>
		/// Guards both send paths and is set only by Init.
		/// </summary>
		private bool _isInit = false;

		static ServerRequest()
		{
			instance = new ServerRequest();
		}

		private ServerRequest()
		{ }

		public static ServerRequest Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// Each call builds two new TurnRequest objects. Only the application queue gets
		/// ErrorResponse; the error-log queue has no error callback, so a failed error report is
		/// removed from its queue with no further action.
		/// </summary>
		public static void Init()
		{
			Instance._turn = new TurnRequest(Assets.Scripts.Config.Config.ApplicationServer);
			Instance._turnError = new TurnRequest(Assets.Scripts.Config.Config.ErrorLogServer);
			Instance._isInit = true;
			Instance._turn.SetErrorResponse(ErrorResponse);
		}

		public static void InitUser(string uid, string oauth)
		{
			Instance._uid = uid;
			Instance._oauth = oauth;
		}

		public void SetSessionId(string sid)
		{
			_sid = sid;
		}

		/// <summary>
		/// Before Init the request is discarded and no callback ever fires for it. Otherwise Uid is
		/// overwritten with comment, whatever value the caller put there.
		/// </summary>
		private void SendRequest(Request request)		
		{
			if (!_isInit)
			{
				return;
			}

			request.Uid = comment;
			_turn.Add(request);
		}

		/// <summary>
		/// Unlike SendRequest, this leaves Uid as the caller set it, which is how SendError
		/// delivers its message text.
		/// </summary>
		private void SendErrorRequest(Request request)
		{
			if (!_isInit)
			{
				return;
			}

			_turnError.Add(request);
		}
		#region requests

		/// <summary>
		/// Sends an empty referrer and ref_user_id "0". The flag is cleared after queuing, which is
		/// safe because TurnRequest only sends on a later EnterFrame, so the reply cannot arrive
		/// before this line runs.
		/// </summary>
		public static void Login()
		{
			string reqType = "login";
			Request request = new Request(reqType, LoginResponse);
			request.AddData("referrer", string.Empty);
			request.AddData("ref_user_id", "0");
		    Instance.SendRequest(request);
			CompleteLoadRequest = false;
		}

		/// <summary>
		/// Adds no data fields; the text travels in Uid, which SendRequest fills from the comment
		/// field.
		/// </summary>
		public static void SendComment()
		{
			string reqType = "comment";
			Request request = new Request(reqType, LoginResponse);
			Instance.SendRequest(request);
			CompleteLoadRequest = false;
		}

		/// <summary>
		/// The error text rides in Uid and goes to the error-log queue rather than the application
		/// one. On success the reply still passes through LoginResponse and sets the flag.
		/// </summary>
		public static void SendError(string error)
		{
			string reqType = "comment";
			Request request = new Request(reqType, LoginResponse);
			request.Uid = error;
			Instance.SendErrorRequest(request);
			CompleteLoadRequest = false;
		}

		/// <summary>
		/// Sends a single slot under the fixed keys slot0 and price0, taken from the FriendData's
		/// Uid and Price.
		/// </summary>
		public static void SendCurrentAuctionsSlots(App.Data.FriendData slot)
		{
			string reqType = "auctionSlots";
			Request request = new Request(reqType, LoginResponse);
			request.AddData("slot0", slot.Uid);
			request.AddData("price0", slot.Price);
			Instance.SendRequest(request);
			CompleteLoadRequest = false;
		}

		public static void UpdateUserAvatarsList()
		{
			string reqType = "updateAvatarsList";
			Request request = new Request(reqType, LoginResponse);
			Instance.SendRequest(request);
			CompleteLoadRequest = false;
		}

		public static void StartTwitchSession()
		{
            Debug.Log("StartTwitchSession");
			string reqType = "startTwitchSession";
			Request request = new Request(reqType, LoginResponse);
			Instance.SendRequest(request);
			CompleteLoadRequest = false;
		}

		public static void CloseTwitchSession()
		{
			string reqType = "closeTwitchSession";
			Request request = new Request(reqType, LoginResponse);
			Instance.SendRequest(request);
			CompleteLoadRequest = false;
		}

		public static void UpdateTwitchSession()
		{
			string reqType = "updateTwitchSession";
			Request request = new Request(reqType, LoginResponse);
			Instance.SendRequest(request);
			CompleteLoadRequest = false;
		}

		/// <summary>
		/// The whole Hashtable is passed to AddData as one value; how it is encoded is up to
		/// Request.
		/// </summary>
		public static void AddPointsToUserList(Hashtable userList, int count)
		{
			string reqType = "addPointsToUserList";
			Request request = new Request(reqType, LoginResponse);
			request.AddData("targetUserList", userList);
			request.AddData("count", count);
			Instance.SendRequest(request);
			CompleteLoadRequest = false;
		}

		/// <summary>
		/// Unlike its neighbours, this does not clear CompleteLoadRequest, though LoginResponse
		/// still sets it to true when the reply arrives.
		/// </summary>
		public static void SetFace(string uid,  string faceId)
		{
			string reqType = "updateUserFace";
			Request request = new Request(reqType, LoginResponse);
			request.AddData("targetUser", uid);
			request.AddData("targetFace", faceId);
			Instance.SendRequest(request);
		}

		public static void AddPointsToExistedUser(string uid)
		{
			string reqType = "addPointsToExistedUser";
			Request request = new Request(reqType, LoginResponse);
			request.AddData("targetUser", uid);
			Instance.SendRequest(request);
			CompleteLoadRequest = false;
		}

		public static void SetMaxCharacterCount(int count)
		{
			string reqType = "setMaxCharacterCount";
			Request request = new Request(reqType, LoginResponse);
			request.AddData("count", count);
			Instance.SendRequest(request);
			CompleteLoadRequest = false;
		}

		public static void DecreaseNamedCharacterCount(string name)
		{
			string reqType = "decreaseNamedCharacterCount";
			Request request = new Request(reqType, LoginResponse);
			request.AddData("name", name);
			Instance.SendRequest(request);
			CompleteLoadRequest = false;
		}

		public static void MakeBribe()
		{
			string reqType = "makeBribe";
			Request request = new Request(reqType, LoginResponse);
			Instance.SendRequest(request);
			CompleteLoadRequest = false;
		}

		public static void GeneratePointCoin(int pointCoinId)
		{
			string reqType = "generatePointCoinToPick";
			Request request = new Request(reqType, LoginResponse);
			request.AddData("pointCoinId", pointCoinId);
			Instance.SendRequest(request);
			CompleteLoadRequest = false;
		}

		public static void GetTemplates()
		{
			string reqType = "getTemplateList";
			Request request = new Request(reqType, GetTemplatesResponse);
			Instance.SendRequest(request);
			CompleteLoadRequest = false;
		}

		/// <summary>
		/// firstLoad has its own handler, FirstRequestResponse, which, like the login handler, sets
		/// CompleteLoadRequest to true on reply.
		/// </summary>
		public static void FirstRequest()
		{
			string reqType = "firstLoad";
			Request request = new Request(reqType, FirstRequestResponse);
			Instance.SendRequest(request);
			CompleteLoadRequest = false;
		}

		/// <summary>
		/// Every request from here on uses UniversalResponse, so none of them clear or set
		/// CompleteLoadRequest.
		/// </summary>
		public static void BuyShopItem(int tid, int count)
		{
			string reqType = "buyItem";
			Request request = new Request(reqType, UniversalResponse);
			request.AddData("lot_id", tid);
			request.AddData("count", count);
			Instance.SendRequest(request);
		}

		public static void UpdateCharacterArmor(object armor)
		{
			string reqType = "updateCharacterArmor";
			Request request = new Request(reqType, UniversalResponse);
			request.AddData("armor", armor);
			Instance.SendRequest(request);
		}

		public static void UpdateCharacterStats(int pointsAttack, int pointsDefense, int pointsStamina, int pointsEnergy)
		{
			string reqType = "updateCharacterStats";
			Request request = new Request(reqType, UniversalResponse);
			request.AddData("attack_inc", pointsAttack);
			request.AddData("defense_inc", pointsDefense);
			request.AddData("stamina_inc", pointsStamina);
			request.AddData("energy_inc", pointsEnergy);
			Instance.SendRequest(request);
		}

		/// <summary>
		/// The list becomes a dictionary keyed by position as a string: [12, 7] becomes {"0": 12,
		/// "1": 7}. An empty list sends an empty dictionary, and repeated skill ids keep separate
		/// entries because the keys are positions.
		/// </summary>
		public static void LearnCharacterSkill(int characterId, List<int> skillIds)
		{
			string reqType = "learnCharacterSkill";
			Request request = new Request(reqType, UniversalResponse);
			var array = new Dictionary<string, object>();
			int index = 0;
			foreach (var skillId in skillIds)
			{
				array.Add(index.ToString(), skillId);
				index++;
			}
			request.AddData("character_guid", characterId);
			request.AddData("skill_ids", array);
			Instance.SendRequest(request);
		}

		/// <summary>
		/// The keys current_character_array and user_character_info are reused by StartPvpCombat,
		/// StartBossCombat and JoinBossCombat. npc_character_info carries the enemy side here and
		/// in StartPvpCombat.
		/// </summary>
		public static void StartMissionCombat(int missionId, Dictionary<string, string> data, Dictionary<int, object> characterHealth, Dictionary<int, object> enemiesHealth)
		{
			string reqType = "startNPCCombat";
			Request request = new Request(reqType, UniversalResponse);
			request.AddData("mission_id", missionId);
			request.AddData("current_character_array", data);
			request.AddData("user_character_info", characterHealth);
			request.AddData("npc_character_info", enemiesHealth);
		    Instance.SendRequest(request);
		}

		/// <summary>
		/// pointId is sent under mission_id, and the bool becomes an int: a win sends victory=1, a
		/// loss victory=0.
		/// </summary>
		public static void FinishMissionCombat(int pointId, bool isVictory, int time, Dictionary<string, string> damage, Dictionary<string, string> health)
		{
			string reqType = "finishNPCCombat";
			Request request = new Request(reqType, UniversalResponse);
			request.AddData("mission_id", pointId);
			request.AddData("victory", isVictory ? 1 : 0);
			request.AddData("combat_time", time);
			request.AddData("character_damage_array", damage);
			request.AddData("character_health_array", health);
			Instance.SendRequest(request);
		}

		public static void StartBossCombat(int missionId, Dictionary<string, string> charcterArray, Dictionary<int, object> charcterHealth, Dictionary<string, string> friends)
		{
			string reqType = "startBossCombat";
			Request request = new Request(reqType, UniversalResponse);
			request.AddData("mission_id", missionId);
			request.AddData("current_character_array", charcterArray);
			request.AddData("user_character_info", charcterHealth);
			request.AddData("friends", friends);
			Instance.SendRequest(request);
		}

		public static void SendBossCombatRequest(int combatId, Dictionary<string, string> friends)
		{
			string reqType = "sendBossCombatRequest";
			Request request = new Request(reqType, UniversalResponse);
			request.AddData("combat_id", combatId);
			request.AddData("friends", friends);
			Instance.SendRequest(request);
		}

		/// <summary>
		/// Carries both the mission id and the specific combat id, plus the same team, health and
		/// friends payloads as StartBossCombat.
		/// </summary>
		public static void JoinBossCombat(int missionId, int combatId, Dictionary<string, string> charcterArray, Dictionary<int, object> charcterHealth, Dictionary<string, string> friends)
		{
			string reqType = "joinBossCombat";
			Request request = new Request(reqType, UniversalResponse);
			request.AddData("mission_id", missionId);
			request.AddData("combat_id", combatId);
			request.AddData("current_character_array", charcterArray);
			request.AddData("user_character_info", charcterHealth);
			request.AddData("friends", friends);
			Instance.SendRequest(request);
		}

		public static void ReturnBossCombat(int id)
		{
			string reqType = "returnBossCombat";
			Request request = new Request(reqType, UniversalResponse);
			request.AddData("combat_id", id);
			Instance.SendRequest(request);
		}

		/// <summary>
		/// Sends only ids, with no team or health maps, unlike StartPvpCombat.
		/// </summary>
		public static void StartCombat(int pointId, int enemyUid, int enemyCharacterGuid)
		{
			string reqType = "startCombat";
			Request request = new Request(reqType, UniversalResponse);
			request.AddData("point_id", pointId);
			request.AddData("enemy_uid", enemyUid);
			request.AddData("enemy_character_guid", enemyCharacterGuid);
            Instance.SendRequest(request);
		}

		public static void StartPvpCombat(string enemyUid, Dictionary<string, string> data, Dictionary<int, object> characterHealth, Dictionary<int, object> enemiesHealth)
		{
			string reqType = "startPVPCombat";
			Request request = new Request(reqType, UniversalResponse);
			request.AddData("enemy_uid", enemyUid);
			request.AddData("current_character_array", data);
			request.AddData("user_character_info", characterHealth);
			request.AddData("npc_character_info", enemiesHealth);
			Instance.SendRequest(request);
		}

		/// <summary>
		/// No enemy id is sent, only the outcome, the duration and the per-character damage and
		/// health maps.
		/// </summary>
		public static void FinishPvpCombat(bool isVictory, int time, Dictionary<string, string> damage, Dictionary<string, string> health)
		{
			string reqType = "finishPVPCombat";
			Request request = new Request(reqType, UniversalResponse);
			request.AddData("victory", isVictory ? 1 : 0);
			request.AddData("combat_time", time);
			request.AddData("character_damage_array", damage);
			request.AddData("character_health_array", health);
			Instance.SendRequest(request);
		}

		public static void CheckLastMessage(int lastId)
		{
			string reqType = "checkLastMessage";
			Request request = new Request(reqType, UniversalResponse);
			request.AddData("last_message_id", lastId);
			Instance.SendRequest(request);
		}

		public static void CompleteTutorial()
		{
			string reqType = "completeTutorial";
			Request request = new Request(reqType, UniversalResponse);
			Instance.SendRequest(request);
		}

		public static void CreateCharacter(int characterTid)
		{
			string reqType = "createNewCharacter";
			Request request = new Request(reqType, UniversalResponse);
			request.AddData("character_tid", characterTid);
			Instance.SendRequest(request);
		}

		/// <summary>
		/// Only the value 1 maps to gold; any other value, such as 0 or 2, is sent as donate.
		/// </summary>
		public static void BuyNewCharacter(int characterTid, int currency)
		{
			string reqType = "buyNewCharacter";
			Request request = new Request(reqType, UniversalResponse);
			request.AddData("character_tid", characterTid);
			request.AddData("currency", currency == 1 ? "gold" : "donate");
			Instance.SendRequest(request);
		}

		public static void CheckCompleteQuest(int questId)
		{
			string reqType = "checkCompleteQuest";
			Request request = new Request(reqType, UniversalResponse);
			request.AddData("quest_tid", questId);
            Instance.SendRequest(request);
		}

		public static void SetQuestShowed(int questId)
		{
			string reqType = "updateQuestShow";
			Request request = new Request(reqType, UniversalResponse);
			request.AddData("quest_tid", questId);
            Instance.SendRequest(request);
		}

		public static void UpdateUserTask(string type, string value, int addValue)
		{
			string reqType = "updateUserTask";
			Request request = new Request(reqType, UniversalResponse);
			request.AddData("trigger_type", type);
			request.AddData("trigger_value", value);
			request.AddData("value", addValue);
			Instance.SendRequest(request);
		}

		/// <summary>
		/// Sends restartGame with no data fields.
		/// </summary>
		public static void NullGame()
		{
			string reqType = "restartGame";
			Request request = new Request(reqType, UniversalResponse);
			Instance.SendRequest(request);
		}

		public static void SaveTeam(Dictionary<string, string> data)
		{
			string reqType = "setCurrentCharacterArray";
			Request request = new Request(reqType, UniversalResponse);
			request.AddData("current_character_array", data);
			Instance.SendRequest(request);
		}

		public static void ResetSkills(int id)
		{
			string reqType = "nullCharacterSkillPoints";
			Request request = new Request(reqType, UniversalResponse);
			request.AddData("character_guid", id);
            Instance.SendRequest(request);
		}

		/// <summary>
		/// The argument goes under the generic key value, the same key AddCurrency uses.
		/// </summary>
		public static void UpgradeBattleShip(int id)
		{
			string reqType = "upgradeBattleship";
			Request request = new Request(reqType, UniversalResponse);
			request.AddData("value", id);
            Instance.SendRequest(request);
		}

		public static void UseItem(int tid, int count)
		{
			string reqType = "useItem";
			Request request = new Request(reqType, UniversalResponse);
			request.AddData("item_tid", tid);
			request.AddData("count", count);
            Instance.SendRequest(request);
		}

		public static void AddCurrency(int id)
		{
			string reqType = "bankPurchase";
			Request request = new Request(reqType, UniversalResponse);
			request.AddData("value", id);
            Instance.SendRequest(request);
		}

		public static void RechargeEnergy(int characterId)
		{
			string reqType = "rechargeCharacter";
			Request request = new Request(reqType, UniversalResponse);
			request.AddData("character_guid", characterId);
            Instance.SendRequest(request);
		}

		public static void SaveCombatStatus(Dictionary<int, object> userTeam, Dictionary<int, object> enemyTeam)
		{
			string reqType = "saveHealthCharge";
			Request request = new Request(reqType, UniversalResponse);
			request.AddData("user_character_info", userTeam);
			request.AddData("npc_character_info", enemyTeam);
			Instance.SendRequest(request);
		}

		/// <summary>
		/// Unlike the finish methods, the attack flag is sent as the string "1" or "0", and the
		/// enemy team goes under boss_character_info rather than npc_character_info.
		/// </summary>
		public static void AddStrike(Dictionary<int, int> damageArray, Dictionary<int, object> userTeam, Dictionary<int, object> enemyTeam, bool isUserAttack)
		{
			string reqType = "addStrike";
			Request request = new Request(reqType, UniversalResponse);
			request.AddData("damage_array", damageArray);
			request.AddData("user_character_info", userTeam);
			request.AddData("boss_character_info", enemyTeam);
			request.AddData("user_strike", isUserAttack ? "1" : "0");
			Instance.SendRequest(request);
		}

		public static void CompleteBossCombat(int combatId)
		{
			string reqType = "completeBossCombat";
			Request request = new Request(reqType, UniversalResponse);
			request.AddData("combat_id", combatId);
			Instance.SendRequest(request);
		}

		/// <summary>
		/// The last seen message id is sent along with the text, under the same key that
		/// RefreshBossCombat uses.
		/// </summary>
		public static void SendChatMessage(int lastChatMessageId, string text)
		{
			string reqType = "addMessage";
			Request request = new Request(reqType, UniversalResponse);
			request.AddData("last_chat_message_id", lastChatMessageId);
			request.AddData("message", text);
			Instance.SendRequest(request);
		}

		public static void RefreshBossCombat(int combatId, int lastId)
		{
			string reqType = "refreshBossCombat";
			Request request = new Request(reqType, UniversalResponse);
			request.AddData("combat_id", combatId);
			request.AddData("last_chat_message_id", lastId);
			Instance.SendRequest(request);
		}

		public static void FacebookConnect(string uid, string name, string photo, string photoBig)
		{
			string reqType = "facebookConnect";
			Request request = new Request(reqType, UniversalResponse);
			request.AddData("facebook_uid", uid);
			request.AddData("facebook_name", name);
			request.AddData("facebook_photo", photo);
			request.AddData("facebook_photo_big", photoBig);
			Instance.SendRequest(request);
		}

		#endregion

		#region responses

		private static void LoginResponse(object obj)
		{
			string serverData = (string)obj;
			CheckData(serverData);
			CompleteLoadRequest = true;
		}

		private static void GetTemplatesResponse(object obj)
		{
			string serverData = (string)obj;
			CheckData(serverData);
			CompleteLoadRequest = true;
		}

		private static void FirstRequestResponse(object obj)
		{
			string serverData = (string)obj;
			CheckData(serverData);
			CompleteLoadRequest = true;
		}

		/// <summary>
		/// Processes the reply but leaves CompleteLoadRequest as it was.
		/// </summary>
		private static void UniversalResponse(object obj)
		{
			string serverData = (string)obj;
			CheckData(serverData);
		}

		/// <summary>
		/// Registered only on the application queue. It ignores the error text it receives and
		/// calls ServerInteractionController.Reset instead.
		/// </summary>
		private static void ErrorResponse(object obj)
		{
			ServerInteractionController.Reset();
		}

		private static void CheckData(string serverData)
		{
		}


		#endregion
	}
}
