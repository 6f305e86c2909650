/*
 * Runs one timed status effect on one NPC. The constructor reads the effect id and picks a
 * callback, a duration, a delay between plays, and the Continuous and OneTimeEffect flags. Each
 * ProcessEffect call either uses up one step of the delay or plays the callback once and counts
 * one duration step, raising IsPlayed when the duration runs out. The callbacks change the NPC's
 * status, speed, mood, cash and behaviour tree through the game's static controllers. Some
 * callbacks remove their own effect through StatusEffectController.RemoveByTid, and Poisoned
 * chains into a PoisionKill effect. Of the two flags, only OneTimeEffect is read here, by
 * ProcessEffect.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Quest;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Npc;
using Assets.Scripts.Weapons;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Scripts.Controllers.Npc
{
	public class StatusEffectData
	{
		/// <summary>
		/// Becomes true once _durationCount reaches _duration and is never cleared here. With the
		/// default _duration of 0 and no delay, the first ProcessEffect call plays the effect,
		/// _durationCount becomes 1, 1 &gt;= 0 holds, and IsPlayed is set.
		/// </summary>
		public bool IsPlayed;
		public bool Continuous;
		public bool OneTimeEffect;

		private NpcBase _npc;
		/// <summary>
		/// Number of played (non-delayed) ProcessEffect calls before IsPlayed is set. Most ids
		/// leave it at 0.
		/// </summary>
		private int _duration;
		private int _durationCount;
		/// <summary>
		/// Number of calls skipped before each play. A delay of 3 means calls 1 to 3 only count up
		/// and call 4 plays, so the effect fires on every fourth call.
		/// </summary>
		private int _delay;
		private int _delayCount;
		/// <summary>
		/// Counts plays so that a OneTimeEffect fires its callback only once, while its duration
		/// keeps counting.
		/// </summary>
		private int _effectPlayCnt;

		private int _chance = 100;

        private StatusEffectData _endEffect;

		private EffectTargetE _effectTarget = EffectTargetE.No;

		public EffectTidE _effectTid = EffectTidE.No;

		/// <summary>
		/// Stays null for EffectTidE.No, for a null NPC, and for ids with no case in
		/// ConstructEffectByTid. PlayEffect then does nothing.
		/// </summary>
		private Action _onPlay;

		private static Action<NpcBase> bhc;

		public enum EffectTargetE
		{
			No,
			Player,
			All,
			AllExceptPlayer,
			Self,
		}

		/// <summary>
		/// NinjaDecreaseSpotKillerBodyRadius, WallInvisibilityDELETEME and FinishPartyingMusic have
		/// no case in ConstructEffectByTid, so they fall to default and get no callback.
		/// </summary>
		public enum EffectTidE
		{
			No,
			SneakersSpeed,
			AvoidArrest,
			Overweighten,
			MaxSuspicious,
			MeleeWeaponsImmune,
			Blind,
			ContantSpeedUp,
			NinjaDecreaseSpotKillerBodyRadius,
			ContantSpeedDown,
			CopPlayerHandCuffs,
			SprintRun,
			SprintRecover,
			SprintSlowRecover,
			Drown,
			WallInvisibilityDELETEME,
			FireImmune,
			AcidTrapSmokeImmune,
			Invisible,
			Poisoned,
			PoisionKill,
			WakeUpUndead,
			Exhausted,
			MassacreMode,
			SawTouch,
			Alerted,
			Stun,
			LikeEvent,
			DislikeEvent,
			CashEvent,
			HungerEvent,
			FullDislikeEvent,
			BoreEvent,
			TireEffect,
			JoyEvent,
			FoodEvent,
			AbortParty,
			FinishPartying,
			Makeshow,
			UpdateJoy,
			FeeEvent,
			RandomCash,
			PlayGameEvent,
			FinishPartyingHype,
			FinishPartyingMusic,
			LotLikeEvent,
			FinishByMood,
			FinishPartyingFood,
			FinishPartyingGame,
			FinishPartyingPlace,
		}

		/// <summary>
		/// The NPC is stored before ConstructEffectByTid runs because the Poisoned case writes to
		/// _npc.StatusData while the effect is being constructed.
		/// </summary>
		public StatusEffectData(NpcBase npc, EffectTidE tid)
		{
			_npc = npc;
			_effectTid = tid;
			ConstructEffectByTid();
		}

		/// <summary>
		/// Restarts the duration count. Reapplying Blind, for example, gives another 90 plays
		/// counted from now.
		/// </summary>
		public void RefreshDuration()
		{
			_durationCount = 0;
		}

		public void ResetDelay()
		{
			_delayCount = 0;
		}
		
		/// <summary>
		/// Trace with _delay 2 and _duration 1: call 1 sets _delayCount to 1, call 2 sets it to 2,
		/// and call 3 resets it to 0, plays, and sets IsPlayed. The duration only advances on
		/// played calls.
		/// </summary>
		public void ProcessEffect()
		{
			if (_delayCount < _delay)
			{
				_delayCount++;
				return;
			}
			
			_delayCount = 0;
			// A OneTimeEffect plays on its first non-delayed call only. Later calls still advance
			// _durationCount.
			if (!OneTimeEffect || _effectPlayCnt < 1)
			{
				_effectPlayCnt++;
				PlayEffect();
			}
			
			_durationCount++;
			if (_durationCount >= _duration) IsPlayed = true;
		}

		private void PlayEffect()
		{
			if (_onPlay != null) _onPlay();
		}

		
		private void ConstructEffectByTid()
		{
			// With a null NPC, nothing is configured. The effect stays inert and reports IsPlayed
			// after its first call.
			if (_effectTid == EffectTidE.No || _npc == null) return;

			switch (_effectTid)
			{
				case EffectTidE.SneakersSpeed:
					_onPlay = SneakersSpeedAction;
					_duration = 900;
					break;
				case EffectTidE.Overweighten:
					Continuous = true;
					_onPlay = OverweightenAction;
					break;
				case EffectTidE.MaxSuspicious:
					Continuous = true;
					_onPlay = MaxSuspiciousAction;
					break;
				case EffectTidE.MeleeWeaponsImmune:
					Continuous = true;
					OneTimeEffect = true;
					_onPlay = MeleeImmuneAction;
					break;
				case EffectTidE.FireImmune:
					Continuous = true;
					OneTimeEffect = true;
					_onPlay = FireImmuneAction;
					break;
				case EffectTidE.AcidTrapSmokeImmune:
					Continuous = true;
					OneTimeEffect = true;
					_onPlay = AcidTrapSmokeImmuneAction;
					break;
				case EffectTidE.ContantSpeedUp:
					Continuous = true;
					_onPlay = NinjaSpeedAction;
					break;
				case EffectTidE.SawTouch:
					Continuous = true;
					// Damage lands on every fourth call: three skipped calls, then one play.
					_delay = 3;
					_onPlay = SawTouchAction;
					break;
				case EffectTidE.MassacreMode:
					Continuous = true;
					_onPlay = MassacreModeAction;
					break;
                case EffectTidE.Stun:
                    Continuous = true;
                    _onPlay = ProcessStun;
                    break;
                case EffectTidE.ContantSpeedDown:
					Continuous = true;
					_onPlay = WoodmanSpeedAction;
					break;
				case EffectTidE.Poisoned:
					// The poisoned flag is set at construction, before the delayed first play.
					_npc.StatusData.IsPoisoned = true;
					// Unity's integer Random.Range excludes its maximum, so the first play comes
					// after 600 to 1499 skipped calls.
					_delay = Random.Range(600, 1500);
					_onPlay = PoisonedAction;
					break;
				case EffectTidE.PoisionKill:
					_delay = Random.Range(300, 600);
					_onPlay = PoisonKillAction;
					break;
				case EffectTidE.Blind:
					_duration = 90;
					_onPlay = BlindAction;
					break;
				case EffectTidE.Exhausted:
					Continuous = true;
					_onPlay = ExhaustedAction;
					break;
				case EffectTidE.Invisible:
					_onPlay = MakeInvisible;
					_duration = 45;
					break;
				case EffectTidE.Alerted:
					_onPlay = MakeAlerted;
					_duration = 105;
					break;
				case EffectTidE.Makeshow:
					_onPlay = MakeShow;
					_duration = 105;
					break;
				case EffectTidE.AvoidArrest:
					_onPlay = AvoidArrest;
					break;
				case EffectTidE.CopPlayerHandCuffs:
					_onPlay = CopPlayerHandCuffs;
					break;
				case EffectTidE.SprintRun:
					_onPlay = SprintRun;
					break;
				case EffectTidE.SprintRecover:
					_onPlay = SprintRecover;
					break;
				case EffectTidE.SprintSlowRecover:
					_onPlay = SprintSlowRecover;
					break;
				case EffectTidE.Drown:
					_onPlay = DrownNpcInWater;
					// The NPC is killed on the 601st call, after 600 skipped calls.
					_delay = 600;
					break;
				case EffectTidE.WakeUpUndead:
					_onPlay = WakeUpUndead;
					break;
				case EffectTidE.LikeEvent:
					_onPlay = LikeEventAction;
					break;
				case EffectTidE.LotLikeEvent:
					_onPlay = LotLikeEventAction;
					break;
				case EffectTidE.DislikeEvent:
					_onPlay = DisllikeEventAction;
					break;
				case EffectTidE.FullDislikeEvent:
					_onPlay = FullDisllikeAction;
					break;
				case EffectTidE.HungerEvent:
					Continuous = true;
					// Hunger grows on every eleventh call.
					_delay = 10;
					_onPlay = HungerEventAction;
					break;
				case EffectTidE.BoreEvent:
					Continuous = true;
					_onPlay = BoreEventAction;
					break;
				case EffectTidE.TireEffect:
					Continuous = true;
					_onPlay = TireEventAction;
					break;
				case EffectTidE.FeeEvent:
					_onPlay = FeeEventAction;
					break;
                case EffectTidE.CashEvent:
					_onPlay = CacheEventAction;
					break;
				case EffectTidE.JoyEvent:
					_onPlay = JoyEventAction;
					break;
				case EffectTidE.FoodEvent:
					_onPlay = FoodEventAction;
					break;
				case EffectTidE.PlayGameEvent:
					_onPlay = PlayGameEventAction;
					break;
                case EffectTidE.AbortParty:
					// Leaving the party starts after 10 to 199 skipped calls.
					_delay = Random.Range(10, 200);
					_onPlay = AbortPartyEventAction;
					break;
				case EffectTidE.FinishPartying:
					_onPlay = FinishPartyEventAction;
					break;
				case EffectTidE.FinishPartyingHype:
                    _onPlay = FinishByHypeAction;
                    break;
				case EffectTidE.UpdateJoy:
					_onPlay = UpdateJoyAction;
					break;
				case EffectTidE.RandomCash:
					_onPlay = RandomCashAction;
					break;
				case EffectTidE.FinishByMood:
					_onPlay = FinishByMoodAction;
					break;
				case EffectTidE.FinishPartyingFood:
					_onPlay = FinishPartyingFoodAction;
					break;
				case EffectTidE.FinishPartyingGame:
					_onPlay = FinishPartyingGameAction;
					break;
				case EffectTidE.FinishPartyingPlace:
					_onPlay = FinishPartyingPlaceAction;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// The speed boost applies only while sprint charge is above zero, and each boosted play
		/// spends 1 charge.
		/// </summary>
		private void SprintRun()
		{
			if (_npc.ParamsData.GetSprintCharge() > 0)
			{
				_npc.ParamsData.AddSpeedModifierVal(0.45f);
				_npc.ParamsData.ChangeSprintCharge(-1f);
			}
		}

		private void SprintRecover()
		{
			_npc.ParamsData.ChangeSprintCharge(1f); 
		}

        /// <summary>
        /// Counts StunTimer down by 1 per play. At zero or below, the effect removes itself and
        /// wakes the NPC.
        /// </summary>
        void ProcessStun()
        {
            _npc.StatusData.StunTimer -= 1;
            if (_npc.StatusData.StunTimer <= 0)
            {
                StatusEffectController.RemoveByTid(_npc, StatusEffectData.EffectTidE.Stun);
                _npc.WakeNpc();
            }
        }

        /// <summary>
        /// After the poison delay, an NPC that passes the CanPointToKiller status check runs the
        /// PoisonDemag tree. Every poisoned NPC then gets a single PoisionKill effect, which has
        /// its own 300 to 599 call delay.
        /// </summary>
        private void PoisonedAction()
		{
			if (_npc != null && _npc.BaseAiComp != null)
			{
				if (NpcStatusDataController.CompareToStatus(_npc, NpcStatusDataController.StatusE.CanPointToKiller))
                    BehaviourController.LoadAndRunTree(_npc.BaseAiComp, BehaviourController.TreeBehE.PoisonDemag);
				StatusEffectController.AddUnique(_npc, EffectTidE.PoisionKill);
			}
		}

		/// <summary>
		/// Death only follows if the NPC still passes the CanBePoisioned check when the kill delay
		/// ends. The poisoned flag is cleared before KillNpc.
		/// </summary>
		private void PoisonKillAction()
		{
			if (NpcStatusDataController.CompareToStatus(_npc, NpcStatusDataController.StatusE.CanBePoisioned))
			{
				_npc.StatusData.IsPoisoned = false;
				NpcController.KillNpc(_npc);
			}
		}

		private void SprintSlowRecover()
		{
			_npc.ParamsData.ChangeSprintCharge(0.1f);
		}

		private void SneakersSpeedAction()
		{
			_npc.ParamsData.AddSpeedModifierVal(0.5f);
		}

		private void NinjaSpeedAction()
		{
			_npc.ParamsData.AddSpeedModifierVal(0.1f);
		}

		/// <summary>
		/// Logs the current dislike progress, raises the dislike flag and adds 1 to the
		/// DisllikeCount quest trigger.
		/// </summary>
		private void DisllikeEventAction()
		{
			_npc.AddLog("Disllike", _npc.StatusData.DislikeProgress.ToString(), false);
			_npc.StatusData.DislikeEvent = true;
			QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.DisllikeCount, 1);
		}

		/// <summary>
		/// Random.Range(1, 100) yields 1 to 99, and 51 to 99 pass, so 49 of the 99 values send a
		/// non-special NPC that is not already leaving to LeavePartyBeh.
		/// </summary>
		private void FullDisllikeAction()
		{
			_npc.StatusData.DislikeProgress += 100f;

			if (Random.Range(1, 100) > 50 && !_npc.StatusData.IsSpecial && !_npc.StatusData.IsLeavingParty)
			{
				_npc.StatusData.IsLeavingParty = true;
				BehaviourController.LoadAndRunTree(_npc.BaseAiComp, BehaviourController.TreeBehE.LeavePartyBeh);
			}
		}

		/// <summary>
		/// Each play adds HungerSpeed. With a HungerSpeed of 5, progress reaches 100 after 20
		/// plays, or 220 calls at the 10-call delay. Progress then resets to 0 and raises the flag,
		/// and an NPC other than the player runs the food tree.
		/// </summary>
		private void HungerEventAction()
		{
			_npc.StatusData.HungerProgress += PlayerDataController.GetTestData().HungerSpeed;
			_npc.AddLog("Hunger", _npc.StatusData.HungerProgress.ToString(), false);
			if (_npc.StatusData.HungerProgress >= 100f)
			{
				_npc.StatusData.HungerProgress = 0;
				_npc.StatusData.HungerEvent = true;
				
				if (!_npc.StatusData.IsPlayer)
				{
					BehaviourController.LoadAndRunTree(_npc.BaseAiComp, BehaviourController.TreeBehE.FoodNodeBeh);
				}
			}
		}

		/// <summary>
		/// Lowers joyfulness by BoringSpeed on each play.
		/// </summary>
		private void BoreEventAction()
		{
			_npc.GetNpcMoodDataController().UpdateJoyfulness(-1f * PlayerDataController.GetTestData().BoringSpeed);
		}

		private void UpdateJoyAction()
		{
			_npc.GetNpcMoodDataController().CheckJoyfulnessAction();
		}

		private void JoyEventAction()
		{
			_npc.GetNpcMoodDataController().UpdateJoyfulness(50);
		}

		private void FoodEventAction()
		{
			// NPCs that are leaving or busy with a process are skipped entirely.
			if (!_npc.StatusData.IsLeavingParty && !_npc.StatusData.IsProcess)
			{
				_npc.AddLog("Food", _npc.GetNpcMoodDataController().GetJoyfulness() + string.Empty, false);
				CalculationController.UpdateDebugBalanceData(CalculationController.DebugBalanceE.Table);

				// The food tree is reloaded only when a different external tree is running. A null
				// external behaviour or an NPC that is the player skips the reload.
				if (_npc.BaseAiComp.BehaviourTree.ExternalBehavior != null && _npc.BaseAiComp.BehaviourTree.ExternalBehavior.name != "FoodNodeBeh" &&
                    !_npc.StatusData.IsPlayer)
				{
					BehaviourController.LoadAndRunTree(_npc.BaseAiComp, BehaviourController.TreeBehE.FoodNodeBeh);
                }
			}
		}

		private void PlayGameEventAction()
		{
			if (!_npc.StatusData.IsLeavingParty && !_npc.StatusData.IsProcess)
			{
				_npc.AddLog("PlayGame", _npc.GetNpcMoodDataController().GetJoyfulness() + string.Empty, false);
				CalculationController.UpdateDebugBalanceData(CalculationController.DebugBalanceE.GameBox);
				// Same rule as the food event, but for the game-box tree.
				if (_npc.BaseAiComp.BehaviourTree.ExternalBehavior != null && _npc.BaseAiComp.BehaviourTree.ExternalBehavior.name != "PlayGameNodeBeh" &&
                    !_npc.StatusData.IsPlayer)
				{
					BehaviourController.LoadAndRunTree(_npc.BaseAiComp, BehaviourController.TreeBehE.PlayGameNodeBeh);
                }
			}
		}

		private void TireEventAction()
		{
			_npc.GetNpcMoodDataController().UpdateWeariness(-1f * PlayerDataController.GetTestData().TireSpeed);
		}

		/// <summary>
		/// Works like LikeEventAction but adds 3 likes and 3 quest counts. Starting from a
		/// LikeProgress of 0, adding 100 crosses the threshold on the first play, which also resets
		/// dislike progress.
		/// </summary>
		private void LotLikeEventAction()
		{
			_npc.StatusData.LikeProgress += 100f;
			
			if (_npc.StatusData.LikeProgress >= 100f)
			{
				PlayerDataController.ChangeLikesCnt(3);
				QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.LikeCount, 3);
				JoyEventAction();
				_npc.StatusData.LikeProgress = 0;
				_npc.StatusData.LikeEvent = true;
				_npc.StatusData.DislikeProgress = 0f;
			}
		}

		private void LikeEventAction()
		{
			_npc.StatusData.LikeProgress += 100f;
			
			if (_npc.StatusData.LikeProgress >= 100f)
			{
				PlayerDataController.ChangeLikesCnt(1);
				QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.LikeCount, 1);
				JoyEventAction();
				_npc.StatusData.LikeProgress = 0;
				_npc.StatusData.LikeEvent = true;
				_npc.StatusData.DislikeProgress = 0f;
			}
		}

		/// <summary>
		/// Pays only while the visitor count is below the place's maximum. A leaving NPC pays no
		/// cash but is still counted and marked as having paid.
		/// </summary>
		private void FeeEventAction()
		{
			if (CalculationController.VisitorsPayOnParty < CalculationController.MaxVisitorsBasedOnPlace)
			{
				if (!_npc.StatusData.IsLeavingParty)
				{
					AudioController.Instance.PlayAudio("coin");
					// The int cast truncates the fee, so an EntryFeeModed of 12.8 pays 12.
					var val = (int)CalculationController.EntryFeeModed;
					PlayerDataController.ChangeCashCnt(val);
					CalculationController.UpdateProfit(val);
					_npc.StatusData.CashEvent = true;
                    
                }
				
				CalculationController.AllVisitorsPayOnParty++;
				_npc.StatusData.isFeePayed = true;
			}
			
		}
		
		private void RandomCashAction()
		{
			_npc.StatusData.CashEvent = true;
		}

		/// <summary>
		/// Adds the NPC's PriceToPay to its cash progress, the player's cash and the profit. It
		/// also clears dislike progress.
		/// </summary>
		private void CacheEventAction()
		{
			var joy = _npc.GetNpcMoodDataController().GetJoyfulness();
			var val = _npc.ParamsData.PriceToPay;
			_npc.StatusData.CashProgress += val;
			PlayerDataController.ChangeCashCnt(val);
			CalculationController.UpdateProfit(val);
			_npc.StatusData.CashEvent = true;
			_npc.StatusData.DislikeProgress = 0f;
			
		}

		private void AbortPartyEventAction()
		{
			// Setting IsLeavingParty first means FullDisllikeAction only adds 100 dislike and
			// skips its own random leave. DisllikeEventAction then logs and counts the dislike.
			if (!_npc.StatusData.IsSpecial && !_npc.StatusData.IsLeavingParty)
			{
				_npc.StatusData.IsLeavingParty = true;
				BehaviourController.LoadAndRunTree(_npc.BaseAiComp, BehaviourController.TreeBehE.LeavePartyBeh);
				FullDisllikeAction();
				DisllikeEventAction();
			}
			
		}

		/// <summary>
		/// Each finish variant is guarded by IsSpecial and IsLeavingParty, so repeated plays don't
		/// reload the leave tree.
		/// </summary>
		private void FinishByMoodAction()
		{
			if (!_npc.StatusData.IsSpecial && !_npc.StatusData.IsLeavingParty)
			{
				_npc.AddLog("Finish party", "Finish Party", true);
				_npc.StatusData.IsLeavingParty = true;
				BehaviourController.LoadAndRunTree(_npc.BaseAiComp, BehaviourController.TreeBehE.LeavePartyBeh);
			}
		}

		private void FinishPartyingFoodAction()
		{
			if (!_npc.StatusData.IsSpecial && !_npc.StatusData.IsLeavingParty)
			{
				_npc.AddLog("Finish party", "Finish Party", true);
				_npc.StatusData.IsLeavingParty = true;
				BehaviourController.LoadAndRunTree(_npc.BaseAiComp, BehaviourController.TreeBehE.LeavePartyBeh);
			}
		}

		private void FinishPartyingPlaceAction()
		{
			if (!_npc.StatusData.IsSpecial && !_npc.StatusData.IsLeavingParty)
			{
				_npc.AddLog("Finish party", "Finish Party", true);
				_npc.StatusData.IsLeavingParty = true;
				BehaviourController.LoadAndRunTree(_npc.BaseAiComp, BehaviourController.TreeBehE.LeavePartyBeh);
			}
		}

		private void FinishPartyingGameAction()
		{
			if (!_npc.StatusData.IsSpecial && !_npc.StatusData.IsLeavingParty)
			{
				_npc.AddLog("Finish party", "Finish Party", true);
				_npc.StatusData.IsLeavingParty = true;
				BehaviourController.LoadAndRunTree(_npc.BaseAiComp, BehaviourController.TreeBehE.LeavePartyBeh);
			}
		}

		/// <summary>
		/// Uses the Hype variant of the leave tree instead of LeavePartyBeh.
		/// </summary>
		private void FinishByHypeAction()
		{
			if (!_npc.StatusData.IsSpecial && !_npc.StatusData.IsLeavingParty)
			{
				_npc.AddLog("Finish party", "Finish Party", true);
				_npc.StatusData.IsLeavingParty = true;

				BehaviourController.LoadAndRunTree(_npc.BaseAiComp, BehaviourController.TreeBehE.LeavePartyBehHype);
			}
		}

		private void FinishPartyEventAction()
		{
			if (!_npc.StatusData.IsSpecial && !_npc.StatusData.IsLeavingParty)
			{
				_npc.AddLog("Finish party", "Finish Party", true);
				_npc.StatusData.IsLeavingParty = true;
				BehaviourController.LoadAndRunTree(_npc.BaseAiComp, BehaviourController.TreeBehE.LeavePartyBeh);
			}
			
		}

		/// <summary>
		/// The first play sets MassacreTimeVal to 100. Each play boosts speed by 0.75 and subtracts
		/// 0.7, so the value reaches 0 on the 143rd play (100 / 0.7 ≈ 142.9) and the effect removes
		/// itself. IsMassacreMode is not cleared here.
		/// </summary>
		private void MassacreModeAction()
		{
			if (!_npc.StatusData.IsMassacreMode)
			{
				_npc.StatusData.IsMassacreMode = true;
				_npc.StatusData.MassacreTimeVal = 100f;
			}
			
			_npc.ParamsData.AddSpeedModifierVal(0.75f);
			_npc.StatusData.MassacreTimeVal -= 0.7f;
			if (_npc.StatusData.MassacreTimeVal <= 0f)
			{
				_npc.StatusData.MassacreTimeVal = 0.0f;
				StatusEffectController.RemoveByTid(_npc, EffectTidE.MassacreMode);
			}
		}

		private void WoodmanSpeedAction()
		{
			_npc.ParamsData.AddSpeedModifierVal(-0.25f);
		}

		/// <summary>
		/// The slowdown is -0.4 for the Girl player type and -0.2 for every other type.
		/// </summary>
		private void OverweightenAction()
		{
			if (_npc.StatusData.PlayerType == NpcStatusData.PlayerTypeE.Girl)
				_npc.ParamsData.AddSpeedModifierVal(-0.4f);
			else
				_npc.ParamsData.AddSpeedModifierVal(-0.2f);
		}

		/// <summary>
		/// Runs once per effect instance because MeleeWeaponsImmune is a OneTimeEffect.
		/// </summary>
		private void MeleeImmuneAction()
		{
			_npc.StatusData.WeaponImmuneList.Add(Weapon.WeaponTypeE.Knife);
			_npc.StatusData.WeaponImmuneList.Add(Weapon.WeaponTypeE.Sword); 
			_npc.StatusData.WeaponImmuneList.Add(Weapon.WeaponTypeE.Saw);
		}

		private void FireImmuneAction()
		{
			_npc.StatusData.WeaponImmuneList.Add(Weapon.WeaponTypeE.FireInRooms);
		}

		private void AcidTrapSmokeImmuneAction()
		{
			_npc.StatusData.WeaponImmuneList.Add(Weapon.WeaponTypeE.AcidSmoke);
		}

		/// <summary>
		/// Applies the NPC's current weapon as damage at its raycast position.
		/// </summary>
		private void SawTouchAction()
		{
			DamageController.PlayDamageInPosition(_npc.GetReyCastPosition(), _npc.CurrWeapon, null);
		}

		private void MaxSuspiciousAction()
		{
			_npc.StatusData.ShowSuspSign = true;
		}

		/// <summary>
		/// Clears the police arrest target and sends the cop back to its default behaviour. It
		/// switches the player to the NewClothes animation and takes off the handcuffs. The cop and
		/// the animation component are null-checked; the player is not.
		/// </summary>
		private void AvoidArrest()
		{
			GameController.Instance.PoliceArrestNpc = null;
			if (NpcController.GetCop() != null)
				NpcController.GetCop().BaseAiComp.LaunchDefaultBeh();
			if (NpcController.GetPlayer().GetNpcBaseAlternativeAnimation() != null)
				NpcController.GetPlayer().GetNpcBaseAlternativeAnimation().SwitchAnimationToType(AlternativeAnimation.AnimationTypeE.NewClothes);
			NpcController.GetPlayer().StatusData.IsHandcuffs = false;
		}

		private void CopPlayerHandCuffs()
		{
			// Only when the player is the current arrest target does the player show a line for 50
			// units of the dialog timer.
			if (GameController.Instance.PoliceArrestNpc == NpcController.GetPlayer())
				NpcController.GetPlayer().GetDialogController().ShowDialogTextAndRemoveOnTimer(Lang.Transl("I need to get rid of the cops first"), 50);
			// The first NPC within 10 of the player that matches CanBeFoundAsKiller becomes the
			// cop's target. With no match, nothing changes.
			List<NpcBase> nearbyNpcList = NpcController.GetNearbyNpcList(NpcController.GetPlayer(), 10f, NpcStatusDataController.StatusE.CanBeFoundAsKiller, true, true, 512);
			if (nearbyNpcList.Count <= 0)
				return;
			NpcController.Instance.ChangeCopCurrTarget(nearbyNpcList[0]);
		}

		private void BlindAction()
		{
			// Called on each play for the 90-play duration.
			_npc.ParamsData.AddBodyKillerRadiusVal(-1);
			_npc.StatusData.IsBlinded = true;
		}

		/// <summary>
		/// The first play marks the NPC exhausted, drains 100 sprint charge and may launch the
		/// get-down animation. Each play then restores 0.45 charge. If the drain leaves the charge
		/// at 0, it reaches 100 on play 223 and the effect removes itself.
		/// </summary>
		private void ExhaustedAction()
		{
			if (!_npc.StatusData.IsExhausted)
			{
				_npc.StatusData.IsExhausted = true;
				_npc.ParamsData.ChangeSprintCharge(-100f);
				if (NpcStatusDataController.CompareToStatus(_npc, NpcStatusDataController.StatusE.CanLaunchExhaustedAnim))
					_npc.LaunchAnimation(NpcBase.AnimationTypeE.ExhaustedGetDown);
			}
			_npc.ParamsData.ChangeSprintCharge(0.45f);
			if (_npc.ParamsData.GetSprintCharge() < 100f)
				return;
			StatusEffectController.RemoveByTid(_npc, EffectTidE.Exhausted);
		}

		private void DrownNpcInWater()
		{
			// The already-dead check keeps a second drown play from killing the same NPC twice.
			if (_npc.StatusData.IsDead)
				return;
			NpcController.KillNpc(_npc);
			_npc.StatusData.KilledWithAccident = true;
		}

		private void MakeInvisible()
		{
			_npc.StatusData.Invisible = true;
		}

		private void MakeAlerted()
		{
			_npc.StatusData.IsAlerted = true;
		}

		private void MakeShow()
		{
			_npc.StatusData.IsShow = true;
		}

		/// <summary>
		/// Every hibernated NPC within 30 of the player becomes undead. It gets the undead
		/// animation, is woken, has all its AI chains stopped, and switches to undead AI.
		/// </summary>
		private void WakeUpUndead()
		{
			List<NpcBase> nearbyNpcList = NpcController.GetNearbyNpcList(NpcController.GetPlayer(), 30f, NpcStatusDataController.StatusE.IsHibernated, true, true, 512);
			if (nearbyNpcList.Count <= 0)
				return;
			nearbyNpcList.ForEach(npc =>
		  {
			  npc.StatusData.IsHibernated = false;
			  npc.StatusData.IsUndead = true;
			  npc.GetNpcBaseAlternativeAnimation().EnableUndeadAnimation();
			  npc.WakeNpc();
			  npc.BaseAiComp.StopAllChains(true);
			  npc.BaseAiComp.BecomeUndead();
		  });
		}

		
	}
}
