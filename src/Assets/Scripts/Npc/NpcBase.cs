/*
 * Wraps one NPC: Init clones the given prefab, reads its component holder and registers three
 * callbacks with FrameManager. The fixed callbacks handle z-sorting, status effects, signs,
 * flipping and the reaction check, and the late-update callback pins the face rotation. StatusData
 * is the shared state that the callbacks, the AI component and the global controllers all read and
 * write. Targets pass from SetPathTarget or SetDynamicTarget into the path script. Kill plays the
 * death animation and clears the live flags. Destruct removes each callback added here or by
 * ActivateBodySearch before it nulls Face and BaseAiComp and destroys the clip.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.SceneObjects;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.Objects;
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Utilites;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Workshop;
using UnityEngine;
using Assets.Scripts.Weapons;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Utilites.Debug;
using Assets.Scripts.Utilites.Math;
using Lang = Assets.Scripts.Core.Localization.Lang;
using Random = UnityEngine.Random;
using FrameManager = Assets.Scripts.Core.FrameManager;

namespace Assets.Scripts.Npc
{
	public class NpcBase
	{

		/// <summary>
		/// Each member is turned into a string with ToString() and looked up as a clip name in the
		/// animator. The spelling must match a clip name exactly, because LaunchAnimation does
		/// nothing when the lookup returns null.
		/// </summary>
		public enum AnimationTypeE
		{
			Stand,
			Dead,
			Dying,
			Dance,
			Walk,
			PickSomebody,
			PickedLoop,
			Attack,
			PointFinger,
			CoverWithBag,
			Arrest,
			PickingBody,
			BatonAttack,
			Talk,
			Squeeze,
			Show,
			Hide,
			LowerBody,
			SpecialWalk,
			Fight,
			LowKick,
			BendDown,
			BendUp,
			Kiss1,
			Kiss2,
			Kiss3,
			GetUp,
            Special,
            Attack2,
            Attack3,
			ExhaustedGetUp,
            ExhaustedGetDown,
            Walk2,
			StartEngine,
			Stand2,
			Photo,
            Magic,
		}





		/// <summary>
		/// UpdateFaceAngle and UpdateClipObject read this without a null check, so it must be
		/// assigned before the first frame callback runs after Init. Destruct unregisters those
		/// callbacks before it sets this to null.
		/// </summary>
		public NpcBaseAi BaseAiComp;
		public NpcParamsData ParamsData = new NpcParamsData();
		public Weapon CurrWeapon = new Weapon(Weapon.WeaponTypeE.Fist, Vector2.zero);
		public NpcStatusData StatusData = new NpcStatusData();

		public tk2dSprite Face {
			get { return _npcCompsData.Face; }
			set { _npcCompsData.Face = value; }
		}
		/// <summary>
		/// Holds the clip's component references. Face and most other members read them from here,
		/// so _npcCompsData.Init must run before any of them.
		/// </summary>
		private readonly NpcComps _npcCompsData = new NpcComps();
		public bool UpdateZcoords = true;

		/// <summary>
		/// The Unity instance id of the cloned clip. It stays 0 if instantiation returned null.
		/// </summary>
		private int _instId;
		public GameObject SpawnedSource;

		public ObjectLogger NpcLogger;
		/// <summary>
		/// Countdown for UpdateClipObject. The z-sort, status effects and sign redraw run only when
		/// it is at or below 0. UpdateClipObject decrements it on every call that skips the update,
		/// even while UpdateZcoords is false or the NPC is static, so re-enabling those flags
		/// triggers the update at once.
		/// </summary>
		public int UpdateZFrame;
		public List<StatusEffectData> StatusEffectsList = new List<StatusEffectData>();
		public int CurrTrack;
		public int CurrNodeInTrack;
		public List<int> TrackIdList = new List<int>();
		public WorkshopEditItemData.OnCompleteTracksE OnCompleteTracks = WorkshopEditItemData.OnCompleteTracksE.Default;
		private int _bloodSpillCnt;
		private bool _isInit = false;
		/// <summary>
		/// When true, UpdateFaceAngle writes the rotation captured in Init back to Face on each
		/// late update while nobody carries this NPC.
		/// </summary>
		private bool _isFixedAngle = true;
		/// <summary>
		/// Call counter that makes SearchBodyIterated act only on every 46th call.
		/// </summary>
		private int _bodySearchFilter;
		public string NameCache = string.Empty;

		/// <summary>
		/// SetPathTarget moves the current target into _prevTarget before it replaces it.
		/// _dynamicTarget is separate and only GoToDynamicTarget uses it.
		/// </summary>
		private TargetMono _currentTarget;
		private GameObject _dynamicTarget;
		private TargetMono _prevTarget;
		private Vector3 _positionTarget = Vector3.zero;
		private Quaternion _rotation;

		private DialogController _dialogController;

		private NpcInventory _npcInventory;
		private ObjectLayout _objectLayoutComp;
		/// <summary>
		/// Vision-ray state. _rayVisionCnt counts ray updates, and the ray hides itself once the
		/// count passes 300.
		/// </summary>
		private bool _showVisionRay;
		private int _rayVisionCnt;
		private GameObject _rayVisionTarget;
		private string _escapeString = Lang.Transl("Escape");
		 
		private readonly SignController _signController = new SignController();

		private AlternativeAnimation npcBaseAlternativeAnimation;

		/// <summary>
		/// Saved by ResetControllerToZeroPos and restored by ResetControllerToDefaultPos. Calling
		/// the zero reset twice in a row saves the already zeroed center, which loses the original
		/// value.
		/// </summary>
		private Vector3 _defaultCharControllPos = Vector3.zero;
		private Vector3 _defaultSignPos = Vector3.zero;
		private Vector3 _rayCastPosShift = Vector3.zero;

		private int _depthModifier;
		private PlayerPointsController playerPointsController = new PlayerPointsController();

		private NpcMoodDataController moodDataController;
		
		/// <summary>
		/// If the clone is null, Init returns early and leaves _isInit false, so SetPostion and
		/// SetName stay no-ops. The order of the later steps matters: Face must exist before the
		/// rotation, the dialog and the points controller use it. Gender is worked out from the
		/// clip name, so it runs only after the clone exists.
		/// </summary>
		public void Init(GameObject npcClip)
		{
			_npcCompsData.Clip = GOManager.Instantiate(npcClip);

			if (_npcCompsData.Clip == null)
			{
				Debug.Log("Npc Clip is null");
				return;
			}
			_instId = _npcCompsData.Clip.GetInstanceID();


			_npcCompsData.Init(this);
			_rotation = Face.transform.rotation;

			// Destruct removes these registrations by the same method references.
			FrameManager.FrameCreator.AddFixed(UpdateClipObject, 0.08f);
			FrameManager.FrameCreator.AddFixed(ReacToUobjects, 5f);
			FrameManager.FrameCreator.AddLateUpdate(UpdateFaceAngle);
			// Saved before any ShiftSignPosition call so that ResetSignPosition can restore it.
			_defaultSignPos = _npcCompsData.SignAncor.transform.localPosition;
			SetName(_npcCompsData.Clip.name);


			_npcInventory = new NpcInventory(this);
			_signController.Init(this);
			InitDialogController();
			playerPointsController.Init(Face.gameObject);
			NameCache = _npcCompsData.Clip.name;
			_npcCompsData.AiPathScript.Init(this);
			_isInit = true;
			npcBaseAlternativeAnimation = _npcCompsData.Clip.GetComponent<AlternativeAnimation>();
			// An AlternativeAnimation already on the prefab is reused as it is. Only a newly added
			// one gets the default animation setup.
			if (npcBaseAlternativeAnimation != null)
			{
				npcBaseAlternativeAnimation.Init(this);
			}
			else
			{
				npcBaseAlternativeAnimation = _npcCompsData.Clip.AddComponent<AlternativeAnimation>();
				npcBaseAlternativeAnimation.Init(this);
				npcBaseAlternativeAnimation.InitDefaultAnimation();
			}
			DefineGender();
			moodDataController = new NpcMoodDataController(this);
			moodDataController.Init();
		}

		public void ShowSignCensored(bool show)
		{
			_signController.ShowSignCensored(show);
		}


		/// <summary>
		/// Passes this NPC and 35f to NpcController.ReactToUobjectsStats. Init registers it as a
		/// fixed callback.
		/// </summary>
		public void ReacToUobjects()
		{
			NpcController.ReactToUobjectsStats(this, 35f);
		}

		public int GetinstId()
		{
			return _instId;
		}

		public bool IsInit()
		{
			return _isInit;
		}

		public NpcComps GetNpcCompsData()
		{
			return _npcCompsData;
		}

		/// <summary>
		/// Runs as the late-update callback. It looks up the "Face" child again if Face was
		/// cleared, and relaunches the default behaviour on every call while the behaviour tree or
		/// its external behaviour is missing. When this NPC is carried, it zeroes the clip's euler
		/// angles and copies the carrier's face rotation. Otherwise it applies the pinned rotation
		/// and advances the vision ray. So the ray only updates while the NPC is not carried and
		/// the angle is fixed.
		/// </summary>
		public void UpdateFaceAngle()
		{
			if (_npcCompsData.Clip == null)
				return;

			if (Face == null)
				Face = GOManager.GetChildByName(_npcCompsData.Clip, "Face").GetComponent<tk2dSprite>();

			if (null == Face)
				return;

			if (BaseAiComp.BehaviourTree == null || BaseAiComp.BehaviourTree.ExternalBehavior == null)
				BaseAiComp.LaunchDefaultBeh();

			if (StatusData.CarryingNpc == null)
			{
				if (_isFixedAngle && Face != null)
				{
					Face.transform.rotation = _rotation;
					UpdateRayVisionTarget();
				}
			}
			else
			{
				_npcCompsData.Clip.transform.eulerAngles = Vector3.zero;
				Face.transform.rotation = StatusData.CarryingNpc.Face.transform.rotation;
			}
		}

		/// <summary>
		/// Removes the callback before adding it, so repeated calls never register it twice.
		/// </summary>
		public void ActivateBodySearch()
		{
			FrameManager.FrameCreator.RemoveFixed(SearchBodyIterated);
			FrameManager.FrameCreator.AddFixed(SearchBodyIterated, 0);
		}

		/// <summary>
		/// Counter example: starting from 0, calls 1 to 45 only increment it. Call 46 gives 46 &gt;
		/// 45, so it resets the counter and asks the AI to search for bodies.
		/// </summary>
		private void SearchBodyIterated()
		{
			_bodySearchFilter++;
			if (_bodySearchFilter > 45)
			{
				_bodySearchFilter = 0;
				if(BaseAiComp != null)
					BaseAiComp.SearchBody();
			}
		}

		/// <summary>
		/// Runs as a fixed callback in Init. The z-order refresh, status-effect processing,
		/// StatusData.NeedUpdate and the sign redraw all share one throttled cadence. The flip
		/// check runs on every call.
		/// </summary>
		private void UpdateClipObject()
		{
			if (_npcCompsData.Clip == null)
			{
				Debug.Log("Somehthing wrong with this guy: " + NameCache);
				return;
			}

			if (UpdateZcoords && !BaseAiComp.Npc.StatusData.IsStatic && UpdateZFrame <= 0)
			{
				// Random.Range with int arguments excludes the maximum, so this yields 0 to 4 and
				// the next refresh comes 8 to 12 calls later.
				UpdateZFrame = 8+Random.Range(0,5);

				var z = GOManager.FixZIndex(_npcCompsData.Clip.transform);
				GOManager.SetZ(_npcCompsData.Clip, z, false);

				
				StatusEffectController.ProcessNpcEffect(this);

				StatusData.NeedUpdate = true;
				_signController.DrawSigns();
			}
			else
			{
				UpdateZFrame--;
			}

			// Only non-player clips flip from the z angle. A z of 180 lies in (90, 270), so the
			// clip flips. A z of 90 or 300 does not flip it.
			if (!StatusData.IsPlayer)
			{
				var eulerAngles = _npcCompsData.Clip.transform.eulerAngles;
				if (eulerAngles.z > 90)
				{
					if (_npcCompsData.Clip.transform.eulerAngles.z < 270)
					{
						Flipped(true);
					}
					else
						Flipped(false);
				}
				else
				{
					Flipped(false);
				}
			}
		}


		/// <summary>
		/// Logs only when the global NPC logging flag is on and a logger is attached. Once the
		/// count passes 100 the log is cleared before the new entry goes in, so it then holds a
		/// single entry.
		/// </summary>
		public void AddLog(string name, string value,bool oneTimeEvent = false)
		{
			if (EnterPointMainMenu.LogNpc && NpcLogger!=null)
			{
				if (NpcLogger.GetLogCount() > 100)
				{
					NpcLogger.ClearLog();
				}
				NpcLogger.AddLog(name, value, oneTimeEvent);
			}

		}

		/// <summary>
		/// Only fixangle is stored. The angle argument is not read.
		/// </summary>
		public void SetFixedAngle(int angle, bool fixangle)
		{
			_isFixedAngle = fixangle;	
		}

		/// <summary>
		/// Mirrors the sprite by negating the x scale and records the state in
		/// StatusData.IsFlipped.
		/// </summary>
		public void Flipped(bool isFlipped)
		{
			if (Face == null)
				return;
			if (isFlipped)
			{
				Face.scale = new Vector3(-1, 1, 1);
				StatusData.IsFlipped = true;
			}
			else
			{
				Face.scale = new Vector3(1, 1, 1);
				StatusData.IsFlipped = false;
			}
				
		}
		/// <summary>
		/// Shifts add up across calls. ResetSignPosition returns to the position saved in Init.
		/// </summary>
		public void ShiftSignPosition(Vector3 shift)
		{
			_npcCompsData.SignAncor.transform.localPosition += shift;
		}

		public void ResetSignPosition()
		{
			_npcCompsData.SignAncor.transform.localPosition = _defaultSignPos;
		}
		/// <summary>
		/// Replaces the previous shift rather than adding to it.
		/// </summary>
		public void ShiftRayCastCenter(Vector3 shift)
		{
			_rayCastPosShift = shift;
		}

		/// <summary>
		/// Saves the current center, then zeroes both the center and the raycast shift. It returns
		/// true in every case.
		/// </summary>
		public bool ResetControllerToZeroPos()
		{
			if (_npcCompsData.CharController != null)
			{
				_defaultCharControllPos = _npcCompsData.CharController.center;
				_npcCompsData.CharController.center = Vector3.zero;
				_rayCastPosShift = Vector3.zero;
			}
			return true;
		}

		/// <summary>
		/// Example: a clip at (10,20,0) with center (0,5,0) and shift (1,0,0) gives (11,25,0).
		/// Without a controller the center term is dropped. Without a clip the result is
		/// Vector3.one plus the shift.
		/// </summary>
		public Vector3 GetReyCastPosition()
		{
			if (_npcCompsData.CharController != null)
			{
				if (_npcCompsData.Clip != null)
				{
					return (_npcCompsData.Clip.transform.position + _npcCompsData.CharController.center + _rayCastPosShift);
				}
			}
			else
			{
				if (_npcCompsData.Clip != null)
				{
					return (_npcCompsData.Clip.transform.position  + _rayCastPosShift);
				}
			}
			return Vector3.one  + _rayCastPosShift;
		}

		public void ActivateWinStar(bool state)
		{
		}

		public void SetHighLight(bool state)
		{
			
		}

		public bool ResetControllerToDefaultPos()
		{
			if (_npcCompsData.CharController != null)
			{
				_npcCompsData.CharController.center = _defaultCharControllPos;
				// Only the x and y euler angles are kept and the z rotation is zeroed.
				_npcCompsData.Clip.transform.rotation = Quaternion.Euler(_npcCompsData.Clip.transform.eulerAngles.x,
					_npcCompsData.Clip.transform.eulerAngles.y, 0);
			}
			return true;
		}

		/// <summary>
		/// If the alternative animation set is active and lacks the requested clip, it first
		/// switches back to the default set, then looks the clip up again. The animation plays only
		/// if that second lookup finds it. For the "Walk" clip the playback rate follows the path
		/// speed: a speed of 2 gives 22 fps. Walk2 and SpecialWalk are not matched by this check.
		/// </summary>
		public void LaunchAnimation(AnimationTypeE animation)
		{
			if (GetNpcBaseAlternativeAnimation() != null && GetNpcBaseAlternativeAnimation().ActiveAlternativeAnimation && _npcCompsData.AnimatorComp.GetClipByName(animation.ToString()) == null)
			{
				GetNpcBaseAlternativeAnimation().SwitchAnimationToType(AlternativeAnimation.AnimationTypeE.Default);
			}


			if (_npcCompsData.AnimatorComp != null)
			{
				if (_npcCompsData.AnimatorComp.GetClipByName(animation.ToString())!=null)
				{
					_npcCompsData.AnimatorComp.Play(animation.ToString());
					if (_npcCompsData.AnimatorComp.IsPlaying("Walk"))
					{
						_npcCompsData.AnimatorComp.ClipFps = _npcCompsData.AiPathScript.Speed* 11;
					}
				}
			}
		}


		/// <summary>
		/// Run and Walk get a random offset of 0.05 times the value MathHelper.BiasedRandom returns
		/// for -3..3 with the parallel weights. A return of -2 lowers the speed by 0.1. Other speed
		/// types use the table value as it is.
		/// </summary>
		public void SetCurrSpeed(NpcParamsData.SpeedE speedType)
		{
			var speed = ParamsData.GetSpeedByTid(speedType);
			if (speedType == NpcParamsData.SpeedE.Run || speedType == NpcParamsData.SpeedE.Walk)
			{
				speed += 0.05f*MathHelper.BiasedRandom(new [] {-3,-2,-1,0,1,2,3},new [] {20,30,45,50,45,30,20});
			}
			_npcCompsData.AiPathScript.Speed = speed;
			_npcCompsData.AiPathScript.CurrSpeedType = speedType;
		}


		/// <summary>
		/// Does nothing unless the status check allows killing. Behaviour and chains stop first so
		/// that nothing drives the NPC while it dies. A stunned or drunk-asleep NPC goes straight
		/// to Dead. Otherwise Dying plays first if the clip exists, and falls back to Dead if it
		/// does not. The live status flags are then cleared and body searching is unregistered.
		/// </summary>
		public void Kill()
		{


			if (NpcStatusDataController.CompareToStatus(this, NpcStatusDataController.StatusE.CanBeKilled))
			{
				BaseAiComp.StopAllChains(false);
				BehaviourController.StopBehavior(BaseAiComp.BehaviourTree);
				if (!StatusData.IsDrunkSleep)
				{
					// A drunk-asleep NPC keeps its current target reserved.
					TargetController.ReleaseTarget(this, GetCurrentTarget());
				}
				NpcController.RemoveFromSpecList(this);

				if (BaseAiComp.IsMerchant())
				{
					BaseAiComp.RemoveInvisibleItemSpawner();
				}
				if (StatusData.IsCallingCops)
				{
					// Clears IsReportedToCops on every body this NPC had spotted.
					StatusData.SpotedBodyList.ForEach(e=>e.StatusData.IsReportedToCops = false);
				}
				if (StatusData.IsStuned || StatusData.IsDrunkSleep)
				{
					LaunchAnimation(AnimationTypeE.Dead);
					if (!StatusData.IsStatic && !GetNpcBaseAlternativeAnimation().ActiveAlternativeAnimation)
					{
						CreateBloodTrace();
					}
					// Drops any pending completion callback, such as the one WakeNpc sets, so
					// Stand cannot be played over the corpse.
					_npcCompsData.AnimatorComp.AnimationCompleted = null;

				}
				else if (_npcCompsData.AnimatorComp.GetClipByName(AnimationTypeE.Dying.ToString()) != null)
				{
					LaunchAnimation(AnimationTypeE.Dying);
					// Clears itself after switching to Dead, so it runs once.
					_npcCompsData.AnimatorComp.AnimationCompleted = (a, b) =>
					{
						LaunchAnimation(AnimationTypeE.Dead);
						if (!StatusData.IsStatic && !GetNpcBaseAlternativeAnimation().ActiveAlternativeAnimation)
						{
							CreateBloodTrace();
						}
						_npcCompsData.AnimatorComp.AnimationCompleted = null;
					};
				}
				else
				{
					LaunchAnimation(AnimationTypeE.Dead);
				}
	

				if (ParamsData.GetAffectedOnCounter())
				{
					ParamsData.SetAffectedOnCounter(false);
				}

				StatusEffectsList.Clear();
				ShiftRayCastCenter(Vector3.zero);
				StatusData.CanSearchBodies = false;
				StatusData.IsDead = true;
				_npcCompsData.AiPathScript.enabled = false;
				_npcCompsData.SeekerScript.enabled = false;
				StatusData.IsStunable = false;
				StatusData.IsStuned = false;
				StatusData.IsCallingCops = false;
				StatusData.IsHandcuffs = false;
				StatusData.IsAlerted = false;
				StatusData.IsMassacreMode = false;
				// RemoveFromSpecList has already run for this cop, so the cop count below excludes
				// it. The arrested NPC is released only when nobody is calling cops and no cops
				// remain.
				if (StatusData.IsCop )
				{
					Controllers.Game.TriggerController.TriggerController.Instance.ProcessTriggerListener("kill_cop", string.Empty, 1);
					if (StatusData.CarriedBody != null)
					{
						BaseAiComp.DropCarriedBody();
					}
					if (GameController.Instance.PoliceArrestNpc != null && !NpcController.IsSomeoneCallingCops() && NpcController.GetSpecList(NpcAiController.NpcAiTypeE.Cop).Count<=0)
					{
						GameController.Instance.PoliceArrestNpc.StatusData.IsHandcuffs = false;
						GameController.Instance.PoliceArrestNpc = null;
					}
					
				}
				
				FrameManager.FrameCreator.RemoveFixed(SearchBodyIterated);
				if (StatusData.IsDisintigratable)
				{
					// Random.Range with ints gives a delay between 200 and 349.
					FrameManager.FrameCreator.AddDelayedTask(Disintegrate,Random.Range(200,350), "Disintegrate");
				}

				if (_npcCompsData.RayToDeadBody != null)
					_npcCompsData.RayToDeadBody.gameObject.SetActive(false);

				SetHighLight(false);
				_dialogController.Destruct();
			}
		}

		private void Disintegrate()
		{
		}

		public void StartBloodSpillCounter()
		{
		
		}

		public void StartBloodSmashEmmiter()
		{
		
		}

		public void StartSawSmokeEmmiter(bool state)
		{
		
		}

		public void StartSawFlaresEmmiter(bool state)
		{
		
		}

		void FlipChainSawEmmiters(bool flipped)
		{
			
		}

		private void SpillBloodCheck()
		{
		
		}



		public void StopBloodSpillCounter()
		{
	
		}		

		public void CreateBloodTrace()
		{
		

		}

		public void SetNpcFixedAngle(int angle, bool fixangle)
		{
			SetFixedAngle(angle, fixangle);
		}

		public void SetPostion(Vector3 position)
		{
			if (!_isInit)
				return;
			 _npcCompsData.Clip.transform.position = position;
		}

		public void SetName(string name)
		{
			if (!_isInit)
				return;
			_npcCompsData.Clip.name = name;
		}

		public TargetMono GetCurrentTarget()
		{
			return _currentTarget;
		}

		public void OccupyCurrentTarget()
		{
			if (_currentTarget != null)
			{
				_currentTarget.Occupied = true;	
			}
		}

		public TargetMono GetPrevTarget()
		{
			return _prevTarget;
		}

		public void SetPrevTarget(TargetMono target)
		{
			_prevTarget = target;
		}

		/// <summary>
		/// Does nothing when no dynamic target is set. It releases the old path data before setting
		/// and searching the new one. onPathcomplete replaces any earlier completion action.
		/// </summary>
		public void GoToDynamicTarget(Action onPathcomplete, bool chaseTarget = false)
		{
			if (_dynamicTarget != null)
			{
				_npcCompsData.AiPathScript.ReleasePathData();
				_npcCompsData.AiPathScript.SetTarget(_dynamicTarget.transform, chaseTarget);
				_npcCompsData.AiPathScript.SearchPath(_dynamicTarget.transform);
				_npcCompsData.AiPathScript.OnPathCompleteAction = onPathcomplete;
			}
		}

		/// <summary>
		/// Returns false when there is no previous target but a current one exists. Otherwise it
		/// compares references, so two null targets count as equal.
		/// </summary>
		public bool NewTargetEgualPrevious()
		{
			if (_prevTarget == null && _currentTarget != null)
				return false;
			return _currentTarget == _prevTarget;
		}

		/// <summary>
		/// A null argument is ignored, so this method cannot clear the dynamic target.
		/// </summary>
		public void SetDynamicTarget(GameObject obj)
		{
			if (obj != null)
			{
				_dynamicTarget = obj;
			}
		}

		public GameObject GetDynamicTarget()
		{
			return _dynamicTarget;
		}

		public void SetPathTarget(TargetMono target)
		{
			_prevTarget = _currentTarget;
			_currentTarget = target;
		
		}

		/// <summary>
		/// Loads the "Gui/Dialog" prefab and attaches it under Face, so Face must be set first. The
		/// scale is reset to one after parenting.
		/// </summary>
		private void InitDialogController()
		{
			_dialogController = GOManager.LoadFromResources("Gui/Dialog").GetComponent<DialogController>();
			_dialogController.Init();
			GOManager.SetParent(Face.gameObject, _dialogController.gameObject, true);
			GOManager.SetZ(_dialogController.gameObject, -4.5f, true);
			GOManager.SetY(_dialogController.gameObject, 45, true);
			_dialogController.transform.localScale = Vector3.one;
		}

		public void ShowNpcSpot()
		{
			_npcCompsData.NpcSpot.gameObject.SetActive(true);
		}

		public void HideNpcSpot()
		{
			_npcCompsData.NpcSpot.gameObject.SetActive(false);
		}

		/// <summary>
		/// Requires both a target and the RayToDeadBody sprite. The counter restarts, so a new call
		/// gives the ray another 300 updates.
		/// </summary>
		public void ShowVisionRayToTarget(GameObject targetVector)
		{
			if (targetVector == null || _npcCompsData.RayToDeadBody == null)
				return;

			_rayVisionCnt = 0;
			_rayVisionTarget = targetVector;
			_showVisionRay = true;

			if(_npcCompsData.RayToDeadBody !=null)
				_npcCompsData.RayToDeadBody.gameObject.SetActive(true);
		}

		/// <summary>
		/// Aims at a point 25 units above the target. The ray length is three times the distance,
		/// so a distance of 50 gives dimensions of 150 by 3.
		/// </summary>
		void UpdateRayVisionTarget()
		{
			if (!_showVisionRay || _rayVisionTarget == null)
				return;
			var startX = _rayVisionTarget.transform.position.x;
			var targetPosition = new Vector2(startX, _rayVisionTarget.transform.position.y + 25);

			var dist = Vector2.Distance(_npcCompsData.SignAncor.transform.position, targetPosition);
			_npcCompsData.RayToDeadBody.dimensions = (new Vector2(dist*3, 3));
			_npcCompsData.RayToDeadBody.transform.rotation = GOManager.FaceObject(_npcCompsData.SignAncor.transform.position, targetPosition, GOManager.FacingDirection.RIGHT);

			_rayVisionCnt++;
			if (_rayVisionCnt > 300)
			{
				_showVisionRay = false;

				if(_npcCompsData.RayToDeadBody !=null)
					_npcCompsData.RayToDeadBody.gameObject.SetActive(false);
			}
		}


		public void HideVisionRayToTarget()
		{
			if (_npcCompsData.RayToDeadBody != null && _showVisionRay)
			{
				_showVisionRay = false;
				_npcCompsData.RayToDeadBody.gameObject.SetActive(false);
			}
				
		}



		/// <summary>
		/// Marks the player and shows its spot in translucent gray.
		/// </summary>
		public void SetPlayer()
		{
			StatusData.IsPlayer = true;
			_npcCompsData.NpcSpot.color = new Color32(144, 144, 144, 125);
			ShowNpcSpot();
		}


		/// <summary>
		/// UpdateSpecEffect then adds the unique Drown effect because IsStuned is now true.
		/// </summary>
		public void StunNpc()
		{
			StatusData.IsStuned = true;
			StatusData.IsCallingCops = false;
			SetHighLight(false);
			UpdateSpecEffect();
		}

		/// <summary>
		/// Arrested NPCs, and the player after a lost game, stay down. If a GetUp clip exists and
		/// the player is not carrying this NPC, the default behaviour and Stand start only after
		/// GetUp finishes. Otherwise the behaviour starts at once.
		/// </summary>
		public void WakeNpc()
		{
			if (StatusData.IsArrested || (StatusData.IsPlayer && GameController.Instance.IsLoosedGame))
			{
				return;
			}
			_npcCompsData.AiPathScript.Speed = ParamsData.GetNormalSpeed();
			StatusData.IsStuned = false;
			StatusData.IsAlerted = false;
			if (_npcCompsData.AnimatorComp.GetClipByName(AnimationTypeE.GetUp.ToString()) != null && !NpcStatusDataController.CompareToStatus(this, NpcStatusDataController.StatusE.IsCarriedByPlayer))
			{
				LaunchAnimation(AnimationTypeE.GetUp);
				// This callback clears itself when it runs, so it fires only once.
				_npcCompsData.AnimatorComp.AnimationCompleted = (a, b) =>
				{
					_npcCompsData.AnimatorComp.AnimationCompleted = null;
					WakeUpAction();
					LaunchAnimation(AnimationTypeE.Stand);
				};
			}
			else
			{
				WakeUpAction();
			}
		}

		private void WakeUpAction()
		{
			BaseAiComp.LaunchDefaultBeh();
		}

		public NpcInventory GetInventory()
		{
			return _npcInventory;
		}


		public bool GetUnderSurveillance()
		{
			return StatusData.UnderSurveillance;
		}

		public DialogController GetDialogController()
		{
			return _dialogController;
		}

		/// <summary>
		/// Returns Areas.All regardless of the NPC.
		/// </summary>
		public AreaManager.Areas GetArea()
		{
			return AreaManager.Areas.All;
		}

		/// <summary>
		/// Unregisters the frame callbacks first, because they dereference Face and BaseAiComp,
		/// which are nulled below. NPCs and UObjects under Face are destroyed through their
		/// controllers. GetComponentsInChildren without arguments skips inactive objects. The clip
		/// is destroyed before the component holder is torn down.
		/// </summary>
		public void Destruct()
		{
			FrameManager.FrameCreator.RemoveFixed(UpdateClipObject);
			FrameManager.FrameCreator.RemoveFixed(ReacToUobjects);
			FrameManager.FrameCreator.RemoveFixed(SearchBodyIterated);
			FrameManager.FrameCreator.RemoveLateUpdate(UpdateFaceAngle);

			NpcController.RemoveFromSpecList(this);

			if (ParamsData.GetAffectedOnCounter())
			{
				ParamsData.SetAffectedOnCounter(false);
			}

			if (Face != null)
			{
				foreach (var npc in Face.GetComponentsInChildren<NpcBaseAi>())
				{
					NpcController.DestructNpc(npc.Npc);
				}

				foreach (var npc in Face.GetComponentsInChildren<UObjectBase>())
				{
					UObjectsController.DestructUObject(npc);
				}
			}
				
			if (StatusData.IsCop)
			{
				// Runs only when the arrested NPC is the player. A ninja player is also removed
				// from the investigation list and unmarked as reported.
				if (GameController.Instance.PoliceArrestNpc != null && GameController.Instance.PoliceArrestNpc.StatusData.IsPlayer)
				{
					NpcController.IncreaseCopChaseDifficulty();
					if (NpcController.GetPlayer().StatusData.PlayerType.Equals(NpcStatusData.PlayerTypeE.Ninja))
					{
						GameController.Instance.GetInvestigationBodyList().Remove(NpcController.GetPlayer());
						NpcController.GetPlayer().StatusData.IsReportedToCops = false;
					}
				}
				GameController.Instance.NullPoliceArrestNpc();
			}
			
			Face = null;
			StatusData.CarriedBody = null;
			if(BaseAiComp != null)
				BaseAiComp.Destruct();
			BaseAiComp = null;
			if(_npcInventory != null)
				_npcInventory.Clear();
			

			if (_dialogController != null)
				_dialogController.Destruct();

			UnityEngine.Object.Destroy(_npcCompsData.Clip);
			_npcCompsData.Destruct();
		}

		public void ResetToDefaultStatusParams()
		{
			ShiftRayCastCenter(Vector3.zero);
			StatusData.ResetToDefault();
		}

		/// <summary>
		/// Regular points are suppressed for dead or arrested NPCs. Combo points below have no such
		/// check.
		/// </summary>
		public void ShowPoints(int points, string text)
		{
			if (StatusData.IsDead || StatusData.IsArrested)
				return;
			playerPointsController.AddPointsToLine(points, text, PlayerPoints.PointsTypeE.regular);
		}

		public void ShowComboPoints(int points, string text)
		{
			playerPointsController.AddPointsToLine(points, text, PlayerPoints.PointsTypeE.combo);
		}

		public void ShowVerticalRoadBloodTraceAndHideBody()
		{
			
		}

		public void ShowHorizontalRoadBloodTraceAndHideBody()
		{
		
		}

		public void ChangeAnimation()
		{
			_npcCompsData.AnimatorComp.Library = _npcCompsData.SpecialAnimation;
		}

		/// <summary>
		/// Adds the unique Drown effect only when nobody carries this NPC and it is asleep, stunned
		/// or dead. The call then repeats on any body it carries, so a chain of carried bodies is
		/// updated in turn.
		/// </summary>
		public void UpdateSpecEffect()
		{
			if (StatusData.CarryingNpc == null)
			{
				if (StatusData.IsDrunkSleep || StatusData.IsStuned || StatusData.IsDead)
				{
					var effect = new StatusEffectData(this, StatusEffectData.EffectTidE.Drown);
					StatusEffectController.AddUnique(this, effect);
				}
			}

			if (StatusData.CarriedBody != null)
				StatusData.CarriedBody.UpdateSpecEffect();
		}

		public AlternativeAnimation GetNpcBaseAlternativeAnimation()
		{
			return npcBaseAlternativeAnimation;
		}

		/// <summary>
		/// A null or empty prefix counts as a match.
		/// </summary>
		public bool ClipNameStartsWith(string namePart)
		{
			if (namePart == null || namePart.Length == 0)
				return true;

			return _npcCompsData.Clip.name.StartsWith(namePart);
		}

		
		/// <summary>
		/// The female list is checked first, then the creature list. The first prefix match decides
		/// the gender, and Male is used when nothing matches.
		/// </summary>
		private void DefineGender()
		{
			// female
			foreach (var npcName in StatusData.FemaleList)
			{
				if (ClipNameStartsWith(npcName))
				{
					StatusData.Gender = NpcStatusData.GenderE.Female;
					return;
				}
			}
			// others
			foreach (var npcName in StatusData.Creature)
			{
				if (ClipNameStartsWith(npcName))
				{
					StatusData.Gender = NpcStatusData.GenderE.Creature;
					return;
				}
			}
			// default is male
			StatusData.Gender = NpcStatusData.GenderE.Male;
		}

		/// <summary>
		/// Both branches return the same one-element array.
		/// </summary>
		public string[] GetWitnessScream()
		{
			var screamList = new [] { string.Empty };

			var rnd = Random.Range(0f, 1f);
			if (rnd < 0.2)
			{
				return screamList;
			}

			return screamList;
		}

		public string[] GetVictimScream()
		{
			var screamList = new [] { string.Empty };
			return screamList;
		}

		public string[] GetBurningVictimScream()
		{
			var screamList = new [] { string.Empty};
			return screamList;
		}

		public string[] GetFallingVictimScream()
		{
			var screamList = new [] { string.Empty };
			return screamList;
		}

		public NpcMoodDataController GetNpcMoodDataController()
		{
			return moodDataController;
		}

		/// <summary>
		/// Stores the grade in ParamsData.
		/// </summary>
		public void UpdateCurrentGrade(PeopleGradeE grade)
		{
			ParamsData.CurrentGrade = grade;
		}
	}
}
