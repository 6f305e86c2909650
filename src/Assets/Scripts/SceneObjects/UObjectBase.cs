/*
 * Base MonoBehaviour for interactive scene objects and placeable party items. Init binds the
 * object to its clip, finds the state children (Normal, HighLight, Active, Used) and builds the
 * UObjectUIController that later methods use for signs, icons, progress bars and buttons. For
 * equipment, FindPlayerItemData and UpdatePlayerItemData resolve the item data that drives fun
 * power, electricity and supply display, while BuyItem, SellItem and SetQuestValue update cash,
 * electricity, analytics and quest counters. Proximity searches take a physics overlap sphere
 * around GetRaycastPosition and run caller-registered action lists, and FixedUpdate advances the
 * object's timers. Subclasses override the virtual hooks, and Destruct tears everything down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.AnalyticsController;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.Objects;
using Assets.Scripts.Controllers.Quest;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Core.TaskManager;
using static Assets.Scripts.Item.ItemTemplate;
using Assets.Scripts.Npc;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.LevelManagement;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using LaserLight = Assets.Scripts.Controllers.Objects.LaserLight;

namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// Subclasses specialise behaviour by overriding the virtual hooks. Many base versions are
	/// empty or return false, so a subclass that does not override them gets no effect from those
	/// calls.
	/// </summary>
	public class UObjectBase : MonoBehaviour
	{
		protected const int STANDART_DELAY = 360;

		/// <summary>
		/// Assigned through SetSpawnerData and returned by GetSpawnerData. SetZDepthMod also writes
		/// the depth into it.
		/// </summary>
		private UObjectSpawnerData uObjSpawnerData;
		[HideInInspector]
		public int CashedInstanceID;
		public GameObject Clip;
		public tk2dBaseSprite Face;
		public bool IsDoor;
		/// <summary>
		/// Normal, HighLight, Active and Used are state children found by name in Init. Each is
		/// null when the clip has no child of that name.
		/// </summary>
		protected GameObject Normal;
		protected GameObject HighLight;
		protected GameObject Active;
		protected GameObject Used;
		protected GameObject TriggerPivot;
		private bool inPlayerZone;
		private string statusBarText = "USE";
		private string useText = "USE";
		public bool DynamicZ;
		public bool IsPlayerInRange;
		protected int RefreshRateSearch = 10;
		protected BoxCollider BoxcolliderComp;
		private BoxCollider NormalBoxCollider;
		private bool isInit;
		private bool isLocked;
		private bool isLimitUsable;
		/// <summary>
		/// Radius of the overlap spheres used by SearchPlayerInRange and the dead, live and zombie
		/// searches, centred on GetRaycastPosition.
		/// </summary>
		public float ActivationRadius = 50f;
		public int SuspicionsValueAdd = 30;
		/// <summary>
		/// Number of Use calls allowed before IsUsed becomes true. SetInfinityAmmount raises it to
		/// 99999.
		/// </summary>
		private int limitUse = 1;
		public bool IsTrigger;
		protected bool RequiredItem;
		public string Tag = string.Empty;
		/// <summary>
		/// Weapon used by the victim checks and the kill callbacks. SetWeaponRadius overwrites its
		/// Radius only with positive values.
		/// </summary>
		protected Weapons.Weapon _weapon = new Weapons.Weapon(Weapons.Weapon.WeaponTypeE.TreeFall, default(Vector2));
		/// <summary>
		/// Layer mask passed to every overlap-sphere search in this class.
		/// </summary>
		protected int SearchMask = 2560;
		/// <summary>
		/// Timers queued by AddTimer. They are advanced once per FixedUpdate and emptied by
		/// DeleteTimers and Destruct.
		/// </summary>
		private List<TimerCustom> _timerList = new List<TimerCustom>();
		/// <summary>
		/// Instance IDs of NPC clips that the dead, live and zombie searches skip. IsInMask
		/// compares each found NPC's clip ID against this list.
		/// </summary>
		protected List<int> ObjectIdMask = new List<int>();
		/// <summary>
		/// Subclasses fill these action lists. SearchPlayerInRange runs the player pair, and the
		/// dead, live and zombie searches run the other pairs. Destruct empties all of them.
		/// </summary>
		protected List<Action> OnFoundPlayerList = new List<Action>();
		protected List<Action> OnNoPlayerList = new List<Action>();
		protected List<Action> OnDeadNearbyList = new List<Action>();
		protected List<Action> OnNoDeadNearbyList = new List<Action>();
		protected List<Action> OnLiveNearbyList = new List<Action>();
		protected List<Action> OnNoLiveNearbyList = new List<Action>();
		protected List<TargetMono> targetBuffer = new List<TargetMono>();
		/// <summary>
		/// Counts Use calls since the last Reset and is compared against limitUse.
		/// </summary>
		private int _limitCurr;
		private TaskExecutor _taskManager = new TaskExecutor();
		private float StaticZCache;
		/// <summary>
		/// Depth step count. UpdateZCoord applies it as hundredths of a z unit when no layout is
		/// given.
		/// </summary>
		private int _depthModifier;
		private int totalRoadKills;
		/// <summary>
		/// Starts at 1 and is written only through the Efficiency setter, which also refreshes the
		/// progress bar and fun power.
		/// </summary>
		private float _efficiency = 1f;
		public bool RequireBodyToUse;
		public int funPower;
		public int playerItemId;
		public PlayerItemData.PlayerItemDataElement playerItemData;
		protected ItemTidE requiredItemTid;
		private GameObject _instAnchor;
		protected tk2dSpriteAnimator animationHighLight;
		protected tk2dSpriteAnimator normalAnimator;
		protected tk2dSpriteAnimator buv;
		protected tk2dSpriteAnimator animationActive;
		protected LaserLight.IUObjCompatibility uobjCompatibility;
		bool reqItemHighlighted;
		protected ItemTidE spawnedItem;
		protected bool itemSpawner;
		protected bool syncAnimHighLight = true;
		protected bool controlledRemotely;
		private UObjectUIController _uobjectUIController;
		private bool _isDragged;
		private bool _isSelected;
		protected tk2dSpriteAnimator Star;
		protected bool stopNormalAnim;
		/// <summary>
		/// Two sound slots that PlayUseActiveSound plays in order, skipping empty ones.
		/// SetUseActiveSound writes only slot 0.
		/// </summary>
		protected string[] useActiveSound = { string.Empty, string.Empty };
		private UOjButtonsControll _buttonControll;
		/// <summary>
		/// Selects branches throughout this class (quests, electricity, collider resizing,
		/// analytics). Unity serialises enum fields as their integer value, so the member order of
		/// ObjectAiTypeE fixes what stored assets mean.
		/// </summary>
		public UObjectBase.ObjectAiTypeE aiType;
		public UObjectUIController GetUobjectUIController()
		{
			return this._uobjectUIController;
		}

		/// <summary>
		/// Reports this item's placement to quest counters. Every matching category adds 1, so one
		/// item can count toward several triggers at once, for example a light that is also a laser
		/// adds to both LightCount and LaserCount. playerItemData is read on every call, so it must
		/// already be resolved through FindPlayerItemData.
		/// </summary>
		public void SetQuestValue()
		{
			int value = 1;
			//light value
			if (aiType == UObjectBase.ObjectAiTypeE.Light)
			{
				// Every light counts toward LightCount before the subtype checks below narrow it
				// down.
				QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.LightCount, value, false, false);
				
				if(
					playerItemData.id_item == 65 || //BlueSpotlight
					playerItemData.id_item == 66 || //RedSpotlight
					playerItemData.id_item == 70 || //Strobe
					playerItemData.id_item == 99 || //Big
					playerItemData.id_item == 100|| //Nap
					playerItemData.id_item == 101|| //MDLaser
					playerItemData.id_item == 102|| //MDLaserRed
					playerItemData.id_item == 103|| //MDLaserGreen
					playerItemData.id_item == 107|| //SpotLight
					playerItemData.id_item == 109|| //BigLaser
					playerItemData.id_item == 111|| //DiscoRoom
					playerItemData.id_item == 112|| //MDLasers
					playerItemData.id_item == 113|| //LaserDisco
					playerItemData.id_item == 114|| //BigLaserMove
					playerItemData.id_item == 116|| //BigLaserGreen
					playerItemData.id_item == 120   //BigLaserRed
				)
				{
					QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.LaserCount, value, false, false);
				}
				
				if(
					playerItemData.id_item == 64 || //SmokeMachine
					playerItemData.id_item == 105   //SmokeMachine2
				)
				{
					QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.SmokeMachine, value, false, false);
				}
				
				if(
					playerItemData.id_item == 106 ||    //LightingProjector
					playerItemData.id_item == 110       //BigLightingProjector
					)
				{
					QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.LightingProjectorCount, value, false, false);
				}
			}
			//Decor value
			if (aiType == UObjectBase.ObjectAiTypeE.Decor)
			{
				
				QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.DecorCount, value, false, false);
				
				if(
					playerItemData.id_item == 133 ||    //AutoSunshade
					playerItemData.id_item == 134 ||    //BarSunshadeWood
					playerItemData.id_item == 136 ||    //RoundSunshade
					playerItemData.id_item == 260 ||    //CoconutSunshade
					playerItemData.id_item == 265       //ParasolSunshade
				)
				{
					QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.SunUmbrellaCount, value, false, false);
				}
				if(
					playerItemData.id_item == 125 ||    //Cactus1
					playerItemData.id_item == 164 ||    //Cactus2
					playerItemData.id_item == 180 ||    //Cactus3
					playerItemData.id_item == 221 ||    //Cactus4
					playerItemData.id_item == 231 ||    //Cactus5
					playerItemData.id_item == 245       //Cactus6
				)
				{
					QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.CactusCount, value, false, false);
				}
				if(
					playerItemData.id_item == 123 ||    //Poke
					playerItemData.id_item == 187 ||    //PokeCub
					playerItemData.id_item == 214       //CurtainBanner
				)
				{
					QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.AdvertisingPokeCount, value, false, false);
				}
				// The threshold is inclusive, so a decor priced exactly 2000 counts as a
				// DecorPricePiece.
				if(playerItemData.price >= 2000)            //2000
				{
					QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.DecorPricePiece, value, false, false);
				}

				if(
					playerItemData.id_item == 126 ||    //SpiralFlame
					playerItemData.id_item == 201       //SpiralFlame2
				)
				{
					QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.SpiralFlameCount, value, false, false);
				}
				if(playerItemData.id_item == 230)
				{
					QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.PartyWithWall, value, false, false);
				}
				// DecorPrice adds the day-adjusted price rather than 1. The event type name is fnc
				// followed by "Cost", so a fnc of "Food" would be looked up as "FoodCost".
				// Enum.Parse throws when no member has that name, and nothing here catches it,
				// unlike CheckItemEventPrice.
				int processedValue = DayEventsController.ProcessValueByDay(playerItemData.price, (DayEventsController.DayEventType)Enum.Parse(typeof(DayEventsController.DayEventType), playerItemData.fnc + "Cost"));
				QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.DecorPrice, processedValue, false, false);
			}

			//Bar value
			if (aiType == UObjectBase.ObjectAiTypeE.Table)
			{
				QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.TablesCount, value, false, false);
				if(
					playerItemData.id_item == 8 ||      //Barbecue
					playerItemData.id_item == 33        //GrillTable
				)
				{
					QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.BarbecueCount, value, false, false);
				}

				if(playerItemData.id_item == 16)    //SushiTable
				{
					QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.SushiTable, value, false, false);
				}

				if(
					playerItemData.id_item == 4 ||      //BarBasic
					playerItemData.id_item == 7 ||      //BarCube
					playerItemData.id_item == 17 ||     //BarM
					playerItemData.id_item == 18 ||     //BarT
					playerItemData.id_item == 19 ||     //BarL
					playerItemData.id_item == 25 ||     //BarConus
					playerItemData.id_item == 29 ||     //BarNinja
					playerItemData.id_item == 35 ||     //BarStraw
					playerItemData.id_item == 41 ||     //BarPijn
					playerItemData.id_item == 42 ||     //BarSteam
					playerItemData.id_item == 51 ||     //BarPistol
					playerItemData.id_item == 52 ||     //BarSkull
					playerItemData.id_item == 53 ||     //BarVampire
					playerItemData.id_item == 54        //BarNeon
				)
				{
					QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.AlcoBarCount, value, false, false);
				}
				if(playerItemData.id_item == 35)    //BarStraw
				{
					QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.BungaloBarCount, value, false, false);
				}
				if(playerItemData.id_item == 41)    //BarPijn
				{
					QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.FireBarCount, value, false, false);
				}
				if(playerItemData.id_item == 41)    //BarPijn
				{
					QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.LiquidBarCount, value, false, false);
				}
				if(
					playerItemData.id_item == 20 ||     //BarBasicRomantic
					playerItemData.id_item == 21 ||     //BarCubeRomantic
					playerItemData.id_item == 32 ||     //BarMRomantic
					playerItemData.id_item == 36        //BarStrawRomantic
				)
				{
					QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.RomanticTableCount, value, false, false);
				}
				if(
					playerItemData.id_item == 4 ||      //BarBasic
					playerItemData.id_item == 7 ||      //BarCube
					playerItemData.id_item == 29        //BarNinja
				)
				{
					// Random.Range with int arguments returns 0 to 99 here. chance > 20 holds for
					// 79 of those 100 values, so about 79% of these bars set BeerOnParty, while
					// BeerCount is incremented every time.
					int chance = UnityEngine.Random.Range(0, 100);
					if(chance > 20)
					{
						DialogueLua.SetVariable("BeerOnParty", true);
					}
					QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.BeerCount, value, false, false);
				}
				// This check is inclusive (>= 10000), while the BarPricePiece check below is
				// strict (> 2000). A bar priced exactly 2000 therefore does not count there.
				if(playerItemData.price >= 10000)   //10000
				{
					if(
						playerItemData.id_item == 4 ||      //BarBasic
						playerItemData.id_item == 7 ||      //BarCube
						playerItemData.id_item == 17 ||     //BarM
						playerItemData.id_item == 18 ||     //BarT
						playerItemData.id_item == 19 ||     //BarL
						playerItemData.id_item == 25 ||     //BarConus
						playerItemData.id_item == 29 ||     //BarNinja
						playerItemData.id_item == 35 ||     //BarStraw
						playerItemData.id_item == 41 ||     //BarPijn
						playerItemData.id_item == 42 ||     //BarSteam
						playerItemData.id_item == 51 ||     //BarPistol
						playerItemData.id_item == 52 ||     //BarSkull
						playerItemData.id_item == 53 ||     //BarVampire
						playerItemData.id_item == 54        //BarNeon
					)
					{
						QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.ExpensiveBarCount, value, false, false);
					}
				}
				if(playerItemData.price > 2000)     //2000
				{
					if(
						playerItemData.id_item == 4 ||      //BarBasic
						playerItemData.id_item == 7 ||      //BarCube
						playerItemData.id_item == 17 ||     //BarM
						playerItemData.id_item == 18 ||     //BarT
						playerItemData.id_item == 19 ||     //BarL
						playerItemData.id_item == 25 ||     //BarConus
						playerItemData.id_item == 29 ||     //BarNinja
						playerItemData.id_item == 35 ||     //BarStraw
						playerItemData.id_item == 41 ||     //BarPijn
						playerItemData.id_item == 42 ||     //BarSteam
						playerItemData.id_item == 51 ||     //BarPistol
						playerItemData.id_item == 52 ||     //BarSkull
						playerItemData.id_item == 53 ||     //BarVampire
						playerItemData.id_item == 54        //BarNeon
					)
					{
						QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.BarPricePiece, value, false, false);
					}
				}
			}

			//Kids value
			if(
				playerItemData.id_item == 26 ||     //BallPool
				playerItemData.id_item == 27        //GlassHockeey
			)
			{
				// This check sits outside every aiType block, so these item ids count toward
				// MachinesForKids whatever aiType the object has.
				QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.MachinesForKids, value, false, false);
			}

			//Sound value
			if (aiType == UObjectBase.ObjectAiTypeE.Speaker)
			{
				QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.SpeakerCount, value, false, false);
				if(playerItemData.id_item == 62)    //HiTechSpeaker
				{
					QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.HighTechSpeakerCount, value, false, false);
				}
				if(playerItemData.price >= 5000)    //5000
				{
					QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.ExpensiveSoundCount, value, false, false);
				}
				
				if(
					playerItemData.id_item == 80 ||     //SubwooferLg
					playerItemData.id_item == 81        //Subwoofer
				)
				{
					QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.BigSpeakerCount, value, false, false);
				}
				if(playerItemData.id_item == 59)    //BeatBit
				{
					QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.CrazyBitCount, value, false, false);
				}
			}

			//Equipment value
			if (playerItemData.fnc == "Equipment")
			{
				// Equipment is detected by the fnc string, not by aiType, so an item can add to
				// EquipmentCount and to its aiType counters in the same call.
				QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.EquipmentCount, value, false, false);
			}
			//DJ Console
			if (aiType == UObjectBase.ObjectAiTypeE.DjConsole)
			{
				QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.DjCount, value, false, false);
				if(playerItemData.id_item == 63)    //PianoShow
				{
					QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.PianoShow, value, false, false);
				}
			}
		}
		/// <summary>
		/// The base version only invokes act when it is given. Overrides can run their own steps
		/// around it.
		/// </summary>
		public virtual void EventCustom(Action act = null)
		{
			if (act != null)
			{
				act();
			}
		}

		/// <summary>
		/// Must run before most other members, because it assigns Clip, the state children and the
		/// UI controller that nearly every other method dereferences.
		/// </summary>
		public virtual void Init(GameObject clip)
		{
			Clip = clip;
			IsEquipment = false;
			CashedInstanceID = Clip.GetInstanceID();
			TriggerPivot = GOManager.GetChildByName(Clip, "TriggerPivot");
			HighLight = GOManager.GetChildByName(Clip, "HighLight");
			Active = GOManager.GetChildByName(Clip, "Active");
			Normal = GOManager.GetChildByName(Clip, "Normal");
			Used = GOManager.GetChildByName(Clip, "Used");
			_instAnchor = GOManager.GetChildByName(Clip, "InstAnchor");

			_uobjectUIController = new UObjectUIController(this);
			_uobjectUIController.Init();

			// InitFace falls back to Normal's sprite, so it has to come after the child lookups
			// above.
			InitFace();

			// This is the clip's own collider. UpdateBoxColliderSize later resizes it from
			// Normal's collider.
			BoxcolliderComp = Clip.GetComponent<BoxCollider>();
			if (Normal != null)
			{
				NormalBoxCollider = Normal.GetComponent<BoxCollider>();
				normalAnimator = Normal.GetComponent<tk2dSpriteAnimator>();
				if (normalAnimator != null)
				{
					// The Disable clip is started through a one-count timer rather than directly,
					// so it plays only once FixedUpdate completes that timer. The clip is played
					// only if the animator has one named Disable.
					AddTimer(1, () => { if (normalAnimator.GetClipByName("Disable") != null) normalAnimator.Play("Disable"); });
				}
				else
				{
					// When Normal has no sprite animator, a child named Light may instead
					// implement the laser-light compatibility interface. It is put into Disable,
					// and ChangeAnimation later drives the same interface.
					GameObject obj = GOManager.GetChildByName(Normal, "Light");
					if (obj != null)
					{
						uobjCompatibility = obj.GetComponent<LaserLight.IUObjCompatibility>();
						if (uobjCompatibility != null) { uobjCompatibility.ChangeState(LaserLight.LaserLightStates.Disable); }
					}
				}
			}

			isInit = true;
			IsUsed = false;
			
			// Construction floors, construction walls and plain animated objects skip the locked
			// sign and the type-sign animation setup.
			if (aiType != UObjectBase.ObjectAiTypeE.ConstructionFloor && aiType != UObjectBase.ObjectAiTypeE.ConstructionWall && aiType != UObjectBase.ObjectAiTypeE.AnimatedObject)
			{
				_uobjectUIController.InitUobjSignLocked();
				_uobjectUIController.InitUobjTypeSignAnimation();
			}

			// The equipment-only setup below runs only if IsEquipment is true at this point.
			if (!IsEquipment)
			{
				return;
			}
			
			if (aiType == UObjectBase.ObjectAiTypeE.Decor)
			{
				// Only decor equipment gets NPC target points placed around it.
				AllocateTargets();
			}

			_uobjectUIController.InitUIEquipment();
			// Keeps the progress bar and the supply progress bar opposite: when the progress bar
			// becomes active the supply bar is hidden, and the other way round.
			_uobjectUIController.GetProgressBarController().OnActiveChange = delegate(bool state)
			{
				this.ShowSupplyProgressbar(!state);
			};
		}

		/// <summary>
		/// When true, SearchPlayerInRange hides Normal while HighLight is shown.
		/// </summary>
		public bool HideNormalInHighlight { get; set; }

		public bool IsHighlighted { get; private set; }

		/// <summary>
		/// Set by Use once the use limit is reached or by Deactivate, and cleared by Reset,
		/// Reactivate and ChangeRequiredItem. A used object is skipped by SearchPlayerInRange and
		/// refused by CanBeUsed.
		/// </summary>
		public bool IsUsed { get; private set; }

		public bool IsEquipment { get; set; }

		/// <summary>
		/// Active mod lists hold the effects currently applied to this object. The template lists
		/// hold the mods parsed from item data by SetModTemplate.
		/// </summary>
		public List<NpcStatusDataController.StatusModE> _modActivePositive = new List<NpcStatusDataController.StatusModE>();
		public List<NpcStatusDataController.StatusModE> _modActiveNegative = new List<NpcStatusDataController.StatusModE>();

		public List<NpcStatusDataController.StatusModE> _modTemplatePositive = new List<NpcStatusDataController.StatusModE>();
		public List<NpcStatusDataController.StatusModE> _modTemplateNegative = new List<NpcStatusDataController.StatusModE>();

		/// <summary>
		/// Replaces both template lists with new lists parsed from the given strings, rather than
		/// merging into the old ones.
		/// </summary>
		public void SetModTemplate(string positive, string negative)
		{
			this._modTemplatePositive = ModsController.GetModsFromString(positive);
			this._modTemplateNegative = ModsController.GetModsFromString(negative);
		}

		/// <summary>
		/// Returns the stored list itself, so a caller that edits it changes this object's
		/// template.
		/// </summary>
		public List<NpcStatusDataController.StatusModE> GetModTemplateList(bool isNegative = false)
		{
			if (isNegative)
				return this._modTemplateNegative;
			else
				return this._modTemplatePositive;
		}

		public void AddModActive(NpcStatusDataController.StatusModE mod, bool isNegative = false)
		{
			// A mod is added at most once, and only to the list that matches isNegative.
			if (isNegative)
			{
				if (!this._modActiveNegative.Contains(mod))
					this._modActiveNegative.Add(mod);
			}
			else if (!this._modActivePositive.Contains(mod))
			{
				this._modActivePositive.Add(mod);
			}
		}

		/// <summary>
		/// A mod that is absent is ignored. Because AddModActive never inserts duplicates, one
		/// removal clears the mod from that list.
		/// </summary>
		public void RemoveModActive(NpcStatusDataController.StatusModE mod, bool isNegative)
		{
			if (isNegative)
			{
				this._modActiveNegative.Remove(mod);
			}
			else
			{
				this._modActivePositive.Remove(mod);
			}
		}

		public List<NpcStatusDataController.StatusModE> GetModActiveList(bool isNegative)
		{
			if (isNegative)
				return _modActiveNegative;
			else
				return _modActivePositive;
		}

		/// <summary>
		/// Builds a new list with negatives first, then positives, so callers can modify the result
		/// without touching the stored lists.
		/// </summary>
		public List<NpcStatusDataController.StatusModE> GetAllModActiveList()
		{
			List<NpcStatusDataController.StatusModE> list = new List<Npc.NpcStatusDataController.StatusModE>();
			list.AddRange(this._modActiveNegative);
			list.AddRange(this._modActivePositive);

			return list;
		}

		/// <summary>
		/// Target points created by AllocateTargets. Destruct destructs and clears them.
		/// </summary>
		public List<TargetMono> _targetList = new List<TargetMono>();

		/// <summary>
		/// Stands for hype npcs coefficient 
		/// </summary>
		public const int MAX_NPC_TARGET = 5;
		/// <summary>
		/// Distance in local units from the clip to each allocated target point.
		/// </summary>
		public const int RADIUS_ALLOCATE = 20;

		/// <summary>
		/// Places MAX_NPC_TARGET points on a circle of RADIUS_ALLOCATE around the clip, under a new
		/// ContainerTargets child. angleDelta is RoundToInt(360 / 5) = 72, so without jitter the
		/// points sit at 0, 72, 144, 216 and 288 degrees. The point at 72 degrees, for example,
		/// lands near (6.18, 19.02).
		/// </summary>
		private void AllocateTargets()
		{
			int angleDelta = Mathf.RoundToInt(360.0f / MAX_NPC_TARGET);
			GameObject holder = new GameObject();
			holder.name = "ContainerTargets";
			holder.transform.parent = Clip.transform;
			for (int i = 0; i < MAX_NPC_TARGET; i++)
			{
				int r = RADIUS_ALLOCATE;
				// x and y each draw their own jitter from Random.Range(-5, 5), which gives
				// integers -5 to 4 degrees. Because the two angles differ, a point can sit
				// slightly off the exact radius.
				float x = r * Mathf.Cos((angleDelta * i + UnityEngine.Random.Range(-5, 5)) * Mathf.Deg2Rad);
				float y = r * Mathf.Sin((angleDelta * i + UnityEngine.Random.Range(-5, 5)) * Mathf.Deg2Rad);

				// Each target is locked and refers back to this object through parentUObj. Its
				// offset is added to whatever local position it has after being parented to the
				// holder.
				TargetMono output = TargetController.CreateTarget(new Workshop.LevelManagement.TargetSpawnerData());
				output.Locked = true;
				output.parentUObj = this;
				output.transform.parent = holder.transform;
				output.transform.localPosition += new Vector3(x, y, 0);
				_targetList.Add(output);
			}
		}

		/// <summary>
		/// Casts a ray from the object toward each target, limited to the distance between them,
		/// with layer mask 2304. A target is enabled only when nothing on that mask lies between
		/// them.
		/// </summary>
		public void UpdateAvalibleTargets()
		{
			for (int i = 0; i < _targetList.Count; i++)
			{
				RaycastHit hit;
				float distance = Vector3.Distance(this.transform.position, _targetList[i].transform.position);
				bool hitWall = Physics.Raycast(this.transform.position, _targetList[i].transform.position - this.transform.position, out hit, distance, 2304);
				_targetList[i].isEnabled = !hitWall;
			}
		}

		/// <summary>
		/// Shuffles the shared list in place so repeated calls spread NPCs across the points. It
		/// then returns the first target that is unoccupied, not busy and enabled, or null when
		/// there is none.
		/// </summary>
		public TargetMono GetFreeTarget()
		{
			Shuffle<TargetMono>(_targetList);
			return _targetList.Find(e => {return !e.Occupied && !e.IsBusy && e.isEnabled;});
		}

		/// <summary>
		/// The reverse selection of GetFreeTarget: a shuffled pick of an enabled target that is
		/// occupied or busy, or null.
		/// </summary>
		public TargetMono GetAvalibleTarget()
		{
			Shuffle<TargetMono>(_targetList);
			return _targetList.Find(e => {return (e.Occupied || e.IsBusy) && e.isEnabled;});
		}

		/// <summary>
		/// Editor gizmos: draws a magenta line from the object to each allocated target.
		/// </summary>
		public void OnDrawGizmos()
		{
			if (_targetList.Count <= 0)
				return;

			for (int i = 0; i < _targetList.Count; i++)
			{
				Ray ray = new Ray(this.transform.position, _targetList[i].transform.position - this.transform.position);
				Gizmos.color = Color.magenta;
				Gizmos.DrawLine(this.transform.position, _targetList[i].transform.position);
			}
		}

		/// <summary>
		/// Fisher–Yates shuffle in place. For three items, n becomes 2 and k is drawn from 0 to 2
		/// (the int max of Random.Range is exclusive, hence n + 1). Then n becomes 1 and k is drawn
		/// from 0 to 1. Lists of 0 or 1 items are left unchanged.
		/// </summary>
		public static void Shuffle<T>(List<T> list)
		{
			int n = list.Count;
			while (n > 1)
			{
				n--;
				int k = UnityEngine.Random.Range(0, n + 1);
				T value = list[k];
				list[k] = list[n];
				list[n] = value;
			}
		}

		/// <summary>
		/// The base version clears only the Firealert negative mod and hides the mod icon.
		/// Subclasses can add their own steps.
		/// </summary>
		public virtual void PutOutTheFire()
		{
			RemoveModActive(NpcStatusDataController.StatusModE.Firealert, true);
			_uobjectUIController.GetItemIconController().ShowMod(false);
		}

		public virtual void SetFireChance(float value)
		{
			
		}

		/// <summary>
		/// Casts four 1000-unit rays along -x, +x, +y and -y against layer mask 6144. The result is
		/// true only when all four hit something, so one open side gives false.
		/// </summary>
		public bool IsInRoom()
		{
			bool left	=	Physics.Raycast(Clip.transform.position, new Vector3(-1f, 0f, 0f), 1000f, 6144);
			bool right	=	Physics.Raycast(Clip.transform.position, new Vector3(1f, 0f, 0f),	1000f, 6144);
			bool up		=	Physics.Raycast(Clip.transform.position, new Vector3(0f, 1f, 0f), 	1000f, 6144);
			bool down	=	Physics.Raycast(Clip.transform.position, new Vector3(0f, -1f, 0f), 1000f, 6144);

			bool result = left && right && up && down;
			return (result);
		}

		public virtual GameObject GetSignAnchor()
		{
			return _uobjectUIController.GetSignAnchor();
		}

		public virtual UObjectAnchorController GetSignAnchorController ()
		{
			return _uobjectUIController.GetSignAnchorController ();
		}

		/// <summary>
		/// Plays the button sound even when nothing else happens. Supply is attempted only when it
		/// is not already full and the player's cash covers the resupply price. Otherwise a "Not
		/// enough money" warning is shown at the sign anchor.
		/// </summary>
		public void TryAddTableToSupply()
		{
			AudioController.Instance.PlayAudio("button", false, false, false, false);

			int resupplyPrice = PlayerItemDataController.GetResupplyPrice(playerItemId);
			if (!PlayerItemDataController.IsSupplyFull(playerItemId))
			{
				if (PlayerDataController.GetPlayerData().GetCash() < resupplyPrice)
				{
					UObjectsController.Instance.showMoneyContainer.ShowWarningText(Lang.Transl("Not enough money"), this.GetSignAnchor().transform.position);
				}
				else
				{
					// In workshop play mode the table is handed to SetTableToSupply. Otherwise it
					// is supplied at once and the current supply table is cleared.
					if (GameController.Instance.IsWorkshopPlayMode)
					{
						PlayerItemDataController.Instance().SetTableToSupply(this);
					}
					else
					{
						UObjectsController.SupplyObject(this);
						GetUobjectUIController().HideUObjTypeSign();
						PlayerItemDataController.RemoveCurrentSupplyTable();
					}
					// Both branches end here, so outside play mode the type sign hidden just above
					// is shown again.
					this.GetUobjectUIController().GetSupplyButton().SetActive(false);
					this.GetUobjectUIController().ShowUObjTypeSign();
				}
			}
		}

		public virtual void ChangeProgressBarState(ProgressBarController.SignStatesE state)
		{
		}

		public virtual void ChangeProgressBarPos(Vector3 pos)
		{
		}

		/// <summary>
		/// Pushes the efficiency value to the item's progress bar.
		/// </summary>
		protected void ChangeEfficiency(float value)
		{
			_uobjectUIController.GetProgressBarController().ChangeValue01(value, false);
		}

		public virtual void UpdateNodes(bool forse = false)
		{
		}
		/// <summary>
		/// Every assignment updates the progress bar and recomputes funPower, even when the value
		/// has not changed.
		/// </summary>
		public float Efficiency {
			get {
				return this._efficiency;
			}
			set {
				this._efficiency = value;
				this.ChangeEfficiency(this._efficiency);
				this.UpdateFunPower();
			}
		}

		public virtual void CashedEfficiency()
		{
		}

		/// <summary>
		/// Setting true plays the Edit animation and false plays Disable, through ChangeAnimation.
		/// </summary>
		public bool IsDragged {
			get {
				return this._isDragged;
			}
			set {
				this._isDragged = value;
				this.ChangeAnimation(this._isDragged);
			}
		}

		/// <summary>
		/// The inventory health display is shown only while the object is not selected and
		/// CheckItemEnable passes.
		/// </summary>
		public bool IsSelected {
			get {
				return this._isSelected;
			}
			set
			{
				this._isSelected = value;
				GetUobjectUIController().SetInventoryHealthPointsActive(!this._isSelected && CheckItemEnable());
			}
		}

		/// <summary>
		/// A Generator raises the maximum electricity by useElectricity, and any other item takes
		/// that amount from the bar. For example, useElectricity 5 gives max +5 for a generator and
		/// bar -5 for a speaker. SellItem applies the reverse.
		/// </summary>
		public void BuyItem()
		{
			
			if(aiType == UObjectBase.ObjectAiTypeE.Generator)
			{
				Workshop.WindowsController.Instance.ElectricityBarWindow.ChangeMaxElectricity(playerItemData.useElectricity);
			}
			else
			{
				Workshop.WindowsController.Instance.ElectricityBarWindow.ChangeBarVal(-playerItemData.useElectricity);
			}

			// The day-adjusted price is computed once and reused for the cash change, the
			// equipment cost, the floating money text and analytics, so all four agree.
			int price = CheckItemEventPrice();
			PlayerDataController.ChangeCashCnt(-price);

			Workshop.WindowsController.Instance.ToolSelectorGameWindow.UpdateList();
			CalculationController.UpdateEquipmentCost(price);
			UObjectsController.Instance.showMoneyContainer.ShowMoneyContainer(-price,this.GetSignAnchor().transform.position);
			WorkshopLevelLauncher.UpdatePlayButton();

			if(playerItemData.fnc == "Equipment")
			{
				AnalyticsController.AddCategoryEvent("PartyFlow","PartyBuilder", "BuyEquipment");
			}
			if(playerItemData.fnc == "Food")
			{
				AnalyticsController.AddCategoryEvent("PartyFlow","PartyBuilder", "BuyFood");
			}
			if (aiType == UObjectBase.ObjectAiTypeE.Decor)
			{
				AnalyticsController.AddCategoryEvent("PartyFlow","PartyBuilder", "BuyDecor");
			}
			
			AnalyticsController.SendAnalyticsEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "Item", price, playerItemData.aiType, playerItemData.id.ToString());
		}

		/// <summary>
		/// Refunds, unregisters and destroys the matching workshop item. With tween true, removal
		/// waits for the sell tween to finish.
		/// </summary>
		public void SellItem(bool tween = true)
		{
			WorkshopEditItem editItem = WorkshopController.GetItemsList().Find(e => { return e.GetData().UobjRef == this; });
			// Only items found in the workshop list that were not newly purchased give cash,
			// electricity and cost changes. Other items are only removed.
			if (editItem != null && !editItem.GetData().IsNewlyPurchased)
			{
				_uobjectUIController.GetSignAnchor().SetActive(false);
				
				// An empty or null fnc throws before any cash moves, because the refund price
				// depends on fnc.
				if (playerItemData.fnc == null || playerItemData.fnc == string.Empty)
				{
					throw new ZennerelExeption("playerItemData.fnc = " + playerItemData.fnc + "   item " + editItem.GetData().UobjRef.name);
				}
				int refund = CheckItemEventPrice();

				AudioController.Instance.PlayAudio("coin", false);
				PlayerDataController.ChangeCashCnt(refund);
				// Extra refund when the supply is full. The cast applies before multiplying:
				// supplyPrice 50 and maxSupplyCount 4 give (int)15 × 4 = 60, while supplyPrice 5
				// gives (int)1.5 = 1, so 1 × 4 = 4.
				if (playerItemData.supplyCount == playerItemData.maxSupplyCount)
				{
					PlayerDataController.ChangeCashCnt((int)(playerItemData.supplyPrice * 0.3f) * playerItemData.maxSupplyCount);
				}
				if(aiType == UObjectBase.ObjectAiTypeE.Generator)
				{
					Workshop.WindowsController.Instance.ElectricityBarWindow.ChangeMaxElectricity(-playerItemData.useElectricity);
				}
				else
				{
					Workshop.WindowsController.Instance.ElectricityBarWindow.ChangeBarVal(playerItemData.useElectricity);
				}
				CalculationController.UpdateEquipmentCost(-refund);
				WorkshopLevelLauncher.UpdatePlayButton();
				AnalyticsController.SendAnalyticsEvent(GameAnalyticsSDK.GAResourceFlowType.Sink, "Item", refund, playerItemData.aiType, playerItemData.id.ToString());
			}

			// Here removal is deferred to the tween's completion callback. Without a tween, the
			// same three steps run at once.
			if (editItem != null && tween != false)
			{
				editItem.SellItemTween(delegate
				{
					Workshop.WindowsController.Instance.ToolSelectorGameWindow.UpdateList();
					UObjectsController.RemoveEquipmentItem(this);
					WorkshopController.DestroyItem(editItem);
				});
			}
			else
			{
				Workshop.WindowsController.Instance.ToolSelectorGameWindow.UpdateList();
				UObjectsController.RemoveEquipmentItem(this);
				WorkshopController.DestroyItem(editItem);
			}
		}

		/// <summary>
		/// Returns the day-adjusted price when fnc + "Cost" parses to a DayEventType. Any exception
		/// from the parse or the adjustment is logged and the base price is returned instead.
		/// </summary>
		private int CheckItemEventPrice()
		{
			int price = playerItemData.price;
			try
			{
				price = DayEventsController.ProcessValueByDay(playerItemData.price, (DayEventsController.DayEventType)Enum.Parse(typeof(DayEventsController.DayEventType), playerItemData.fnc + "Cost"));
			}
			catch
			{
				Debug.Log("CAN'T PARSE ITEM FNC. ID : " + playerItemId);
			}
			return price;
		}

		/// <summary>
		/// With an animator on Normal, plays Edit or Disable only when a clip of that name exists.
		/// Otherwise it falls back to the laser-light interface found in Init, if any.
		/// </summary>
		public void ChangeAnimation(bool isDragged)
		{
			if (this.normalAnimator != null)
			{
				if (isDragged)
				{
					if (this.normalAnimator.GetClipByName("Edit") != null)
					{
						this.normalAnimator.Play("Edit");
					}
				}
				else
				{
					if (this.normalAnimator.GetClipByName("Disable") != null)
					{
						this.normalAnimator.Play("Disable");
					}
				}
			}
			else
			{
				if (this.uobjCompatibility != null)
				{
					this.uobjCompatibility.ChangeState((!isDragged) ? LaserLight.LaserLightStates.Disable : LaserLight.LaserLightStates.Edit);
				}
			}
		}

		/// <summary>
		/// Returns early once playerItemData is set, so the first lookup result is kept, and the
		/// template mods and equipment registration happen only on the first successful call.
		/// </summary>
		public void FindPlayerItemData()
		{
            Debug.Log("FindPlayerItemData");
			if (playerItemData != null)
				return ;
			playerItemData = PlayerItemDataController.FindItem(playerItemId);
			// The found data is dereferenced immediately, so FindItem must return an item for
			// playerItemId.
			PartyItemData item = PartyData.GetItemDataWithID(this.playerItemData.id_item);
			if (item != null)
			{
				this.SetModTemplate(item.positive, item.negative);
			}
			OnCompleteFindPlayerItemData();
		}

		/// <summary>
		/// The base version registers the object as equipment. An override that skips base does not
		/// register it.
		/// </summary>
		public virtual void OnCompleteFindPlayerItemData()
		{
			UObjectsController.AddEquipmentItem(this);
		}
        
		/// <summary>
		/// Fun power is computed outside workshop play mode, and always for decor. In every other
		/// case it is 0, as it is when item data is missing. The fun and electricity icons are
		/// refreshed only when a value is computed.
		/// </summary>
		private void UpdateFunPower()
		{
			if (!GameController.Instance.IsWorkshopPlayMode || aiType == UObjectBase.ObjectAiTypeE.Decor)
			{
				if (playerItemData != null)
				{
					float acceptItemValue = PartyData.GetAcceptItemValue(PartyData.WinScreenData.ThemeType, playerItemData.id_item);
					funPower = CalculationController.CalcPower(playerItemData.power, acceptItemValue, Efficiency);
                        
					// The shown value is funPower scaled by Efficiency again and rounded. For
					// example, funPower 10 at Efficiency 0.64 gives 6.4, shown as 6.
					var rounded = Mathf.RoundToInt(funPower * Efficiency);
					GetUobjectUIController().GetItemIconController().SetFunVal(rounded);
					GetUobjectUIController().ShowItemFun(UObjectsController.IsHypeShow);
                        
					GetUobjectUIController().ShowItemElectricity(UObjectsController.IsElectricityShow);
				}
				else
				{
					funPower = 0;
				}
			}
			else
			{
				funPower = 0;
			}


		}

		/// <summary>
		/// Runs only for equipment. It resolves item data, sets up the supply button and icons,
		/// locks disabled items in play mode and finally recomputes fun power.
		/// </summary>
		public virtual void UpdatePlayerItemData()
		{
			if (!IsEquipment)
			{
				return;
			}

			FindPlayerItemData();
			// This raw power is replaced by UpdateFunPower at the end of the method.
			funPower = playerItemData.power;

			int resupplyPrice = PlayerItemDataController.GetResupplyPrice(playerItemId);
			GetUobjectUIController().GetSupplyButton().SetText("$" + resupplyPrice);
			// A resupply price of 0 or less hides the supply button, although its text has already
			// been set.
			if (resupplyPrice <= 0)
			{
				GetUobjectUIController().GetSupplyButton().SetActive(false);
			}

			if (GameController.Instance.IsWorkshopPlayMode)
			{
				if (aiType == UObjectBase.ObjectAiTypeE.Table)
				{
					UpdatePlayerItemDataSPL();
				}
			}
			// A broken item (curHp 0 or less) shows its progress bar, except for Garbage and Pee,
			// and hides the supply bar and the health display.
			if (playerItemData.curHp <= 0)
			{
				GetUobjectUIController().GetProgressBarController().SetActive(aiType != UObjectBase.ObjectAiTypeE.Garbage && aiType != UObjectBase.ObjectAiTypeE.Pee);
				ShowSupplyProgressbar(false);
				GetUobjectUIController().SetInventoryHealthPointsActive(false);
			}
			// A disabled item hides Active, and in workshop play mode it is locked, which also
			// shows the locked sign.
			if (!CheckItemEnable())
			{
				if (Active != null)
				{
					Active.SetActive(false);
				}
				if (GameController.Instance.IsWorkshopPlayMode)
				{
					SetLocked(true);
				}
			}
			GetUobjectUIController().InitItemIcon();
			GetUobjectUIController().GetItemIconController().SetElectricityVal(playerItemData.useElectricity);
			UpdateFunPower();
			
			InitSupplyVisualizator();
		}

		public virtual void InitSupplyVisualizator()
		{
		}

		public virtual void UpdatePlayerItemDataSPL()
		{
		}

		public virtual void ShowSupplyProgressbar(bool value)
		{
		}

		/// <summary>
		/// Prefers a sprite on the clip itself and falls back to Normal's sprite. Face stays null
		/// when neither exists, which makes FlipX stop early.
		/// </summary>
		private void InitFace()
		{
			Face = Clip.GetComponent<tk2dBaseSprite>();
			if (Face == null && Normal != null)
			{
				Face = Normal.GetComponent<tk2dBaseSprite>();
			}
		}

		public UObjectSpawnerData GetSpawnerData()
		{
			return uObjSpawnerData;
		}

		/// <summary>
		/// Makes the clip's collider 6 units wider and taller than Normal's and centres it the same
		/// way. A Normal size of (20, 10, 1), for example, becomes (26, 16, 1). Nothing changes
		/// when Normal has no collider.
		/// </summary>
		protected void UpdateBoxColliderSize()
		{
			if (NormalBoxCollider != null)
			{
				BoxcolliderComp.size = NormalBoxCollider.size + new Vector3(6f, 6f, 0f);
				BoxcolliderComp.center = NormalBoxCollider.center;
			}
		}

		/// <summary>
		/// The flip hooks return true when a subclass has handled the flip itself, which makes
		/// FlipX stop. The base versions return false.
		/// </summary>
		public virtual bool SpeakerFlip(bool conversely = false)
		{
			return false;
		}

		public virtual bool LightFlip(bool conversely = false)
		{
			return false;
		}

		public virtual bool AirHockeyFlip()
		{
			return false;
		}

		public virtual bool TableRotate()
		{
			return false;
		}
		public virtual bool ForceRecastZones()
		{
			return false;
		}

		/// <summary>
		/// The base versions of these SetDir methods only resize the collider, and only when aiType
		/// matches the kind. Overrides apply the direction.
		/// </summary>
		public virtual void SpeakerSetDir(UObjectRayConstructor.DirectionE dir)
		{
			if (aiType == UObjectBase.ObjectAiTypeE.Speaker)
			{
				UpdateBoxColliderSize();
			}
		}
		public virtual void TableSetDir(UObjTable.TableDirectionE dir)
		{
			if (aiType == UObjectBase.ObjectAiTypeE.Table)
			{
				UpdateBoxColliderSize();
			}
		}
		public virtual void AirHockeySetDir(UobjAirHockey.TableDirectionE dir)
		{
			if (aiType == UObjectBase.ObjectAiTypeE.AirHockey)
			{
				UpdateBoxColliderSize();
			}
		}

		public virtual void LightSetDir()
		{
			if (aiType == UObjectBase.ObjectAiTypeE.Light || aiType == UObjectBase.ObjectAiTypeE.BigLight || aiType == UObjectBase.ObjectAiTypeE.SpotLightLeft || aiType == UObjectBase.ObjectAiTypeE.SpotLightRight)
			{
				UpdateBoxColliderSize();
			}
		}

		public virtual void Activate()
		{
		}

		/// <summary>
		/// The hooks are tried in a fixed order: speaker, table, a check that Face exists, light,
		/// then air hockey. The first hook that returns true ends the flip. Otherwise the generic
		/// mirror below runs, and calling it twice restores the original layout.
		/// </summary>
		public void FlipX(bool conversely = false)
		{
			if (SpeakerFlip(conversely))
			{
				return;
			}
			if (TableRotate())
			{
				return;
			}
			if (Face == null)
			{
				return;
			}
			if (LightFlip(conversely))
			{
				return;
			}
			if (AirHockeyFlip())
			{
				return;
			}
			
			// Without Normal, Face is the clip's own sprite and is flipped directly. With Normal,
			// the sprite is flipped through the list below instead.
			if (Normal == null)
			{
				Face.FlipX = !Face.FlipX;
			}
			// Collects sprites and transforms under every state child, inactive ones included.
			List<tk2dBaseSprite> spriteList = new List<tk2dBaseSprite>();
			List<Transform> transformList = new List<Transform>();

			if (HighLight != null)
			{
				spriteList.AddRange(HighLight.GetComponentsInChildren<tk2dBaseSprite>(true).ToList());
				transformList.AddRange(HighLight.GetComponentsInChildren<Transform>(true).ToList());
			}
			if (Active != null)
			{
				spriteList.AddRange(Active.GetComponentsInChildren<tk2dBaseSprite>(true).ToList());
				transformList.AddRange(Active.GetComponentsInChildren<Transform>(true).ToList());
			}
			if (Used != null)
			{
				spriteList.AddRange(Used.GetComponentsInChildren<tk2dBaseSprite>(true).ToList());
				transformList.AddRange(Used.GetComponentsInChildren<Transform>(true).ToList());
			}

			if (Normal != null)
			{
				spriteList.AddRange(Normal.GetComponentsInChildren<tk2dBaseSprite>(true).ToList());
				transformList.AddRange(Normal.GetComponentsInChildren<Transform>(true).ToList());
			}
			spriteList.ForEach(delegate(tk2dBaseSprite e)
			{
				if (e != null)
				{
					e.FlipX = !e.FlipX;
				}
			});
			// The transform lists include each state child's own transform, so the roots are
			// mirrored across the clip origin too, not only their children.
			transformList.ForEach(delegate(Transform e)
			{
				if (e != null)
				{
					e.localPosition = new Vector3(-e.localPosition.x, e.localPosition.y, e.localPosition.z);
				}
			});

			GetUobjectUIController().FlipSignAnchor();
			if (_instAnchor != null)
			{
				GOManager.SetX(_instAnchor, -_instAnchor.transform.localPosition.x, true);
			}
			// This includes colliders on this object itself, so the interaction collider's centre
			// mirrors with the art.
			base.GetComponentsInChildren<BoxCollider>().ToList().ForEach(delegate(BoxCollider e)
			{
				e.center = new Vector3(-e.center.x, e.center.y, e.center.z);
			});
			// Only direct children named Collider are mirrored in x and have their Euler angles
			// negated.
			foreach (object obj in this.gameObject.transform)
			{
				Transform transform = (Transform)obj;
				if (transform.name == "Collider")
				{
					GOManager.SetX(transform.gameObject, -transform.gameObject.transform.localPosition.x, true);
					transform.gameObject.transform.eulerAngles =  - transform.gameObject.transform.eulerAngles;
				}
			}
			// Tells the workshop input controller to skip a frame.
			WorkshopInputController.SkipUpdateFrame();
		}

		public void SetSpawnerData(UObjectSpawnerData spawnData)
		{
			uObjSpawnerData = spawnData;
		}


		/// <summary>
		/// Advances each timer once per physics step. The null check guards against _timerList
		/// being null.
		/// </summary>
		private void FixedUpdate()
		{
			if (_timerList == null)
			{
				return;
			}
			for (int i = 0; i < this._timerList.Count; i++)
			{
				this._timerList[i].ProcessTimer();
			}
		}
    
		public void SetFaceColor(Color color)
		{
			if (Face != null)
			{
				Face.color = color;
			}
		}

		public virtual void SetFlowColor(Color color)
		{
		}

		public virtual void EnabledNodeIcon(bool state)
		{
		}

		public virtual void AddTag(string _tag)
		{
			Tag = _tag;
		}

		/// <summary>
		/// One search for the player within ActivationRadius: the object is highlighted while the
		/// player is near (Normal hidden meanwhile if HideNormalInHighlight) and the found or
		/// not-found actions run. A used object is left as it is.
		/// </summary>
		public virtual void SearchPlayerInRange()
		{
			if (IsUsed)
			{
				return;
			}
			bool found = Physics.OverlapSphere(GetRaycastPosition(), ActivationRadius, SearchMask).Any(delegate(Collider e)
			{
				NpcBase npc = NpcController.GetNpcFromObject(e.gameObject);
				return npc != null && npc.StatusData.IsPlayer;
			});
			IsHighlighted = found;
			if (HighLight != null)
			{
				HighLight.SetActive(found);
			}
			if (Normal != null && HideNormalInHighlight)
			{
				Normal.SetActive(!found);
			}
			(found ? OnFoundPlayerList : OnNoPlayerList).ForEach(delegate(Action e)
			{
				e();
			});
		}

		public bool CompareToStatus(UObjectsController.UObjStatus status)
		{
			return UObjectsController.CompareToStatus(this, status);
		}

		/// <summary>
		/// Only a loaded item with curHp 0 or less counts as disabled. Missing item data counts as
		/// enabled.
		/// </summary>
		public bool CheckItemEnable()
		{
			bool result = true;
			
			if (playerItemData != null && playerItemData.curHp <= 0)
			{
				result = false;
			}
			return result;
		}

		public PlayerItemData.PlayerItemDataElement GetPlayerItemData()
		{
			return playerItemData;
		}

		/// <summary>
		/// The first dead NPC that is not in ObjectIdMask runs the dead-nearby actions and returns,
		/// so those actions run at most once per call.
		/// </summary>
		public void SearchAnyDeadInRange()
		{
			Collider[] colliders = Physics.OverlapSphere(GetRaycastPosition(), ActivationRadius, SearchMask);
			Npc.NpcBase npc = null;
			if (colliders.Length > 0)
			{
				for (int i = 0; i < colliders.Length; i++)
				{
					npc = NpcController.GetNpcFromObject(colliders[i].gameObject);
					if (npc != null && npc.StatusData.IsDead && !IsInMask(npc.GetNpcCompsData().Clip.GetInstanceID(), ObjectIdMask))
					{
						OnDeadNearbyList.ForEach(delegate(Action e)
						{
							e();
						});
						return;
					}
				}
			}
			if (npc == null)
			{
				OnNoDeadNearbyList.ForEach(delegate(Action e)
				{
					e();
				});
			}
		}

		public void SearchAnyLiveInRange()
		{
			Collider[] colliders = Physics.OverlapSphere(GetRaycastPosition(), ActivationRadius, SearchMask);
			Npc.NpcBase npc = null;
			if (colliders.Length > 0)
			{
				for (int i = 0; i < colliders.Length; i++)
				{
					npc = NpcController.GetNpcFromObject(colliders[i].gameObject);
					if (npc != null && !npc.StatusData.IsDead && !IsInMask(npc.GetNpcCompsData().Clip.GetInstanceID(), ObjectIdMask))
					{
						OnLiveNearbyList.ForEach(delegate(Action e)
						{
							e();
						});
						return;
					}
				}
			}
			if (npc == null)
			{
				OnNoLiveNearbyList.ForEach(delegate(Action e)
				{
					e();
				});
			}
		}

		/// <summary>
		/// Uses the live-nearby action lists, so the zombie search and the live search share
		/// callbacks. Only living NPCs that are zombies or poisoned, and not in ObjectIdMask,
		/// trigger them.
		/// </summary>
		public void SearchAnyZombieInRange()
		{
			Collider[] colliders = Physics.OverlapSphere(GetRaycastPosition(), ActivationRadius, SearchMask);
			Npc.NpcBase npc = null;
			if (colliders.Length > 0)
			{
				for (int i = 0; i < colliders.Length; i++)
				{
					npc = NpcController.GetNpcFromObject(colliders[i].gameObject);
					if (npc != null && !npc.StatusData.IsDead)
					{
						if (npc.StatusData.IsZombie || npc.StatusData.IsPoisoned)
						{
							if (!IsInMask(npc.GetNpcCompsData().Clip.GetInstanceID(), ObjectIdMask))
							{
								OnLiveNearbyList.ForEach(delegate(Action e)
								{
									e();
								});
								return;
							}
						}
					}
				}
			}
			if (npc == null)
			{
				OnNoLiveNearbyList.ForEach(delegate(Action e)
				{
					e();
				});
			}
		}

		/// <summary>
		/// Linear scan of the ID list, so the cost grows with the number of masked objects.
		/// </summary>
		private static bool IsInMask(int objectId, List<int> listId)
		{
			return listId.Any((int mask) => mask == objectId);
		}

		/// <summary>
		/// Raises the use limit so high that Use in practice never marks the object used.
		/// </summary>
		public void SetInfinityAmmount()
		{
			limitUse = 99999;
		}

		/// <summary>
		/// Usable means not used, not locked and with item data loaded.
		/// </summary>
		public bool CanBeUsed()
		{
			bool status = false;
			NpcBase controller = NpcController.GetPlayer();
			if (controller != null)
			{
				status = controller.StatusData.CarriedBody != null;
			}

			bool flag = true;
			
			return !IsUsed && !this.isLocked && flag && (playerItemData != null);
		}

		/// <summary>
		/// Passes when no item is required, or when the player has the required item available. The
		/// remote variant below only checks that the item exists in the inventory.
		/// </summary>
		public bool RequiredItemStatus()
		{
			bool flag = true;
			if (this.RequiredItem)
			{
				bool flag2 = !this.PlayerHasAvailableItem();
				if (flag2)
				{
					flag = false;
				}
			}
			return flag;
		}

		public bool RequiredRemotelyControlledItemStatus()
		{
			bool flag = true;
			if (this.RequiredItem)
			{
				bool flag2 = !this.PlayerHasItem();
				if (flag2)
				{
					flag = false;
				}
			}
			return flag;
		}

		/// <summary>
		/// Keeps the locked sign and the lock flag in step, and CanBeUsed refuses locked objects.
		/// </summary>
		public void SetLocked(bool state)
		{
			GetUobjectUIController().SetActiveSignLocked(state);
			isLocked = state;
		}

		public bool GetLocked()
		{
			return this.isLocked;
		}

		/// <summary>
		/// Acts only when a cop exists and the player is the one being arrested. It locks this
		/// object for teleport and launches MarioSpawner only if no Mario NPC exists yet, so
		/// repeated calls do not stack spawns.
		/// </summary>
		protected void SpawnMarioEvent()
		{
			if (NpcController.GetCop() != null && GameController.Instance.PoliceArrestNpc == NpcController.GetPlayer())
			{
				UObjectsController.AddTeleportToLockList(this);
				if (NpcController.GetSpecList(NpcAiController.NpcAiTypeE.Mario).Count <= 0)
				{
					SpawnerController.Instance.LaunchCustomSpawner("MarioSpawner");
				}
			}
		}

		internal void LockBlockedNodes()
		{
			UObjectsController.LockBlockedNodes(this);
		}

		/// <summary>
		/// With the default limitUse of 1, the first call marks the object used. With a limit of 3,
		/// calls one and two keep it usable and the third sets IsUsed. Reset sets the counter back
		/// to 0.
		/// </summary>
		public virtual void Use()
		{
			this._limitCurr++;
			if (this._limitCurr >= this.limitUse)
			{
				this.IsUsed = true;
			}
			if (this.RequiredItem)
			{
				// A required item is consumed on every use, and the player NPC must exist.
				NpcController.GetPlayer().GetInventory().UseItem(this.requiredItemTid);
			}
		}
		
		/// <summary>
		/// Adds value to the suspicion of each NPC in the list returned by GetSuspListNearPlayer.
		/// </summary>
		public static void AddSuspiciousUseUObject(int value)
		{
            List<NpcBase> disabled = NpcController.GetSuspListNearPlayer();
            int i = 0;
            for(i = 0; i < disabled.Count; i ++) {
                NpcController.ChangeSuspicionVal(disabled[i], value);
            }
		}

		/// <summary>
		/// Uses the clip position offset by the collider centre. GetRaycastPosition, used by the
		/// searches, uses InstAnchor instead.
		/// </summary>
		public Vector3 GetReyCastPosition()
		{
			if (BoxcolliderComp != null)
			{
				return Clip.transform.position + BoxcolliderComp.center;
			}
			return Clip.transform.position;
		}

		/// <summary>
		/// Both overloads queue a TimerCustom that FixedUpdate advances. Passing nullAfterComplete
		/// through lets the timer decide what it keeps after completing.
		/// </summary>
		public void AddTimer(int cnt, Action onComplete, bool nullAfterComplete = true)
		{
			TimerCustom timerCustom = new TimerCustom();
			timerCustom.InitTimer(cnt, onComplete, nullAfterComplete);
			this._timerList.Add(timerCustom);
		}

		public void AddTimer(float cnt, Action onComplete, bool nullAfterComplete = true)
		{
			TimerCustom timerCustom = new TimerCustom();
			timerCustom.InitTimer(cnt, onComplete, nullAfterComplete);
			this._timerList.Add(timerCustom);
		}

		public void DeleteTimers()
		{
			this._timerList.Clear();
		}

		/// <summary>
		/// Reparents every child AudioSource under the global audio container, so destroying this
		/// object no longer destroys them.
		/// </summary>
		private void ReplaceAudio()
		{
			AudioSource[] componentsInChildren = base.GetComponentsInChildren<AudioSource>();
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				componentsInChildren[i].gameObject.transform.parent = AudioController.GetAudioContainer().transform;
			}
		}

		public virtual PolygonRuntime GetPolygonCaster()
		{
			return null;
		}

		/// <summary>
		/// Tear-down order: UI, target points, equipment registration, callback lists and timers,
		/// then the task executor, and finally the clip.
		/// </summary>
		public void Destruct()
		{
			UObjectUIController uobjectUIController = GetUobjectUIController();
			if (uobjectUIController != null)
			{
				uobjectUIController.Destruct();
			}

			_targetList.ForEach(e => e.Destruct());
			_targetList.Clear();

			UObjectsController.RemoveEquipmentItem(this);

			OnFoundPlayerList.Clear();
			OnNoPlayerList.Clear();
			ObjectIdMask.Clear();
			_timerList.Clear();
			OnDeadNearbyList.Clear();
			OnLiveNearbyList.Clear();
			OnNoLiveNearbyList.Clear();
			OnNoDeadNearbyList.Clear();
			DeleteTimers();
			_taskManager.Clean();
			_taskManager.Destruct();
			// Clip is nulled right after Destroy is requested, so any later call that reads Clip
			// fails.
			Destroy(Clip);
			Clip = null;
		}

		private bool PlayerHasAvailableItem()
		{
			return NpcController.GetPlayer().GetInventory().AvailableItem(this.requiredItemTid);
		}

		private bool PlayerHasItem()
		{
			return NpcController.GetPlayer().GetInventory().ItemExists(this.requiredItemTid);
		}

		/// <summary>
		/// ItemTidE.no is ignored, so an earlier spawned item and the itemSpawner flag stay as they
		/// were.
		/// </summary>
		public void SetSpawnedItem(ItemTidE tid)
		{
			if (!tid.Equals(ItemTidE.no))
			{
				this.spawnedItem = tid;
				this.itemSpawner = true;
			}
		}

		protected void SetScoreOnKill(int score, string text = "")
		{
			// Every kill by this object's weapon shows the score over the player.
			_weapon.OnKillList.Add(delegate
			{
				NpcBase player = NpcController.GetPlayer();
				if (player != null)
				{
					player.ShowPoints(score, text);
				}
			});
		}

		/// <summary>
		/// Reactivate and Deactivate only toggle IsUsed. Unlike Reset, they leave the use counter
		/// and the state visuals alone.
		/// </summary>
		public void Reactivate()
		{
			this.IsUsed = false;
		}

		protected void Deactivate()
		{
			this.IsUsed = true;
		}

		/// <summary>
		/// Restores the idle visuals (Normal on, Active and Used off) and clears both IsUsed and
		/// the use counter.
		/// </summary>
		protected virtual void Reset()
		{
			if (this.Used != null)
			{
				this.Used.SetActive(false);
			}
			if (this.Normal != null)
			{
				this.Normal.SetActive(true);
			}
			if (this.Active != null)
			{
				this.Active.SetActive(false);
			}
			this.IsUsed = false;
			this._limitCurr = 0;
		}

		protected void ChangeRequiredItem()
		{
			this.IsUsed = false;
		}

		/// <summary>
		/// Searches and distance checks measure from InstAnchor when the clip has one, and from the
		/// clip position otherwise.
		/// </summary>
		public Vector3 GetRaycastPosition()
		{
			Vector3 result = this.Clip.transform.position;
			if (this._instAnchor != null)
			{
				result = this._instAnchor.transform.position;
			}
			return result;
		}

		/// <summary>
		/// Looks up InstAnchor again on each call and returns its world position as a 2D vector, or
		/// zero when there is none.
		/// </summary>
		public Vector2 GetInstPositionModificator()
		{
			Vector2 result = Vector2.zero;
			GameObject childByName = GOManager.GetChildByName(this.Clip, "InstAnchor");
			if (childByName != null)
			{
				result = childByName.transform.position;
			}
			return result;
		}

		public bool IsControlledRemotely()
		{
			return controlledRemotely;
		}

		/// <summary>
		/// The setter stores the translated text in upper case, so the getter never returns the raw
		/// key.
		/// </summary>
		public string StatusBarText
		{
			get { return this.statusBarText; }
			set { this.statusBarText = Lang.Transl(value).ToUpper(); }
		}

		protected void SetUObjTypeAnimation(string animation)
		{
			_uobjectUIController.SetTypeSignAnimation(animation);
		}

		public void ShowForcedUObjTypeAnimation(string animation)
		{
			_uobjectUIController.ShowForcedTypeSign(animation);
		}

		public void HideForcedUObjTypeAnimation()
		{
			_uobjectUIController.HideForcedTypeSign();
		}

		protected bool IsAvailableVictim()
		{
			NpcBase victim = Weapons.DamageController.AvailableVictim(_weapon, GetRaycastPosition(), null);
			if (victim == null)
			{
				NpcController.GetPlayer().GetDialogController().ShowDialogTextAndRemoveOnTimer(Lang.Transl("I need a victim"), 50);
				Reset();
			}
			return victim != null;
		}

		/// <summary>
		/// Clears the weapon's last victim before the check, so the result reflects only this
		/// check.
		/// </summary>
		protected bool CheckVictimBetweenPlayerAndTrapAndInflictDamage()
		{
			_weapon.LastVictim = null;
			return Weapons.DamageController.CheckVictimBetweenPlayerAndTrapAndInflictDamage(_weapon, GetRaycastPosition());
		}

		/// <summary>
		/// With no list given, it picks free, ordinary NPCs: not the player, not dead, arrested,
		/// stunned, alerted, static, special or carrying someone. A list that is passed in is
		/// filtered in place, so the caller's list changes.
		/// </summary>
		public void LaunchNewBeheviourToNpcList(BehaviourController.TreeBehE tree, int behaviourData = 40, List<NpcBase> victimsList = null, int limit = 0)
		{
			if (victimsList == null)
			{
				victimsList = (from npc in NpcController.GetNpcList()
					where !npc.StatusData.IsArrested && !npc.StatusData.IsStuned && !npc.StatusData.IsDrunkSleep && !npc.StatusData.IsCallingCops && !npc.StatusData.IsPlayer && !npc.StatusData.IsAlerted && !npc.StatusData.IsStatic && !npc.StatusData.IsDead && !npc.StatusData.IsSpecial && npc.StatusData.CarryingNpc == null
					select npc).ToList<NpcBase>();
			}
			if (behaviourData > 0)
			{
				// behaviourData acts as a distance cutoff from GetRaycastPosition, and a value of
				// 0 or less disables it.
				victimsList.RemoveAll((NpcBase npc) => Vector3.Distance(npc.GetNpcCompsData().Clip.transform.position, GetRaycastPosition()) > behaviourData);
			}
			if (limit > 0)
			{
				// Trimming removes from the front, so the last limit entries remain. With 7 NPCs
				// and a limit of 3, indices 4 to 6 are kept.
				while (victimsList.Count > limit)
				{
					victimsList.RemoveAt(0);
				}
			}
			victimsList.ForEach(delegate(NpcBase npc)
			{
				// Fleeing from a crime also adds 10 suspicion to each NPC before its tree is
				// loaded.
				bool flag = tree == BehaviourController.TreeBehE.RunAwayFromCrimeBeh;
				if (flag)
				{
					NpcController.ChangeSuspicionVal(npc, 10);
				}
				BehaviourController.LoadAndRunTree(npc.BaseAiComp, tree);
			});
		}

		/// <summary>
		/// Same radius and limit rules as LaunchNewBeheviourToNpcList, but it starts from NPCs
		/// matching statusToCompare and adds the effect with AddUnique.
		/// </summary>
		public void AddEffectToNpcList(StatusEffectData.EffectTidE tid, int radius = 40, int limit = 0, NpcStatusDataController.StatusE statusToCompare = NpcStatusDataController.StatusE.No)
		{
			List<NpcBase> list = new List<NpcBase>();
			foreach (NpcBase npcBase in NpcController.GetNpcList())
			{
				if (NpcStatusDataController.CompareToStatus(npcBase, statusToCompare))
				{
					list.Add(npcBase);
				}
			}
			if (radius > 0)
			{
				list.RemoveAll((NpcBase npc) => Vector3.Distance(npc.GetNpcCompsData().Clip.transform.position, GetRaycastPosition()) > radius);
			}
			if (limit > 0)
			{
				while (list.Count > limit)
				{
					list.RemoveAt(0);
				}
			}
			list.ForEach(delegate(NpcBase npc)
			{
				StatusEffectController.AddUnique(npc, tid);
			});
		}

		/// <summary>
		/// Null, empty or single-space text leaves the current status bar text unchanged.
		/// </summary>
		public virtual void SetStatusBarText(string text)
		{
			if (text != null && text.Length > 0 && !text.Equals(" "))
			{
				this.StatusBarText = text;
			}
		}

		public virtual void EnabledPoligon(bool state)
		{
		}

		public virtual void SetWeaponRadius(int radius)
		{
			if (radius > 0)
			{
				this._weapon.Radius = radius;
			}
		}

		public virtual void SetWeaponSound(string sound)
		{
			if (sound != null && sound.Length > 0 && !sound.Equals(" "))
			{
			}
		}

		/// <summary>
		/// Only the first of the two sound slots is set here. The same blank-value filter applies.
		/// </summary>
		public virtual void SetUseActiveSound(string sound)
		{
			if (sound != null && sound.Length > 0 && !sound.Equals(" "))
			{
				useActiveSound[0] = sound;
			}
		}

		/// <summary>
		/// Plays each non-empty slot in order, so up to two sounds start together.
		/// </summary>
		public void PlayUseActiveSound()
		{
			foreach (string sound in useActiveSound)
			{
				if (!string.IsNullOrEmpty(sound))
				{
					AudioController.Instance.PlayAudio(sound, false);
				}
			}
		}

		/// <summary>
		/// A dynamic object moves to the dynamic container with a z taken from its own transform,
		/// and a static one moves to the static container at zCoord. A layout then fixes the z.
		/// Without one, the depth modifier is added in hundredths: a modifier of 3 adds 0.03.
		/// </summary>
		public void UpdateZCoord(bool dynamicContainer, float zCoord, ObjectLayout layout)
		{
			if (dynamicContainer)
			{
				GOManager.SetParent(UObjectsController.GetDynamicContainer(), Clip, false);
				GOManager.SetZ(Clip, GOManager.FixZIndex(Clip.transform), false);
			}
			else
			{
				GOManager.SetParent(UObjectsController.GetStaticContainer(), Clip, false);
				GOManager.SetZ(Clip, zCoord, true);
			}

			if (layout != null)
			{
				layout.FixZIndex(Clip);
			}
			else
			{
				GOManager.SetZ(Clip, Clip.transform.localPosition.z + (float)this._depthModifier * 0.01f, true);
			}
		}

		public int GetZDepthMod()
		{
			return _depthModifier;
		}

		/// <summary>
		/// Stores the modifier both locally and in the spawner data, then re-places the object in
		/// the dynamic container. In that path staticZ does not affect the result.
		/// </summary>
		public void SetZDepthMod(int mod, float staticZ)
		{
			_depthModifier = mod;
            uObjSpawnerData.Depth = mod;
			UpdateZCoord(true, staticZ, null);
		}

		/// <summary>
		/// Applies the optional UObjAdditionalParams component on the clip, and each setter ignores
		/// blank or non-positive values. Without the component nothing changes.
		/// </summary>
		public void GetUObjAdditionalParams()
		{
			UObjAdditionalParams component = Clip.GetComponent<UObjAdditionalParams>();
			if (component == null)
			{
				return;
			}
			SetStatusBarText(component.statusBarText);
			SetWeaponRadius(component.weaponRadius);
			SetWeaponSound(component.weaponSound);
			SetUseActiveSound(component.useActiveSound);
		}

		protected void RoadKill()
		{
		}
		protected virtual void RoadKillListener(Npc.NpcBase npcObj)
		{
			
		}

		/// <summary>
		/// No null check here, so the object must have a HighLight child; NormalState likewise
		/// needs a Normal child.
		/// </summary>
		public void HighlightState(bool val)
		{
			HighLight.SetActive(val);
		}

		public void NormalState(bool val)
		{
			Normal.SetActive(val);
		}

		public Weapons.Weapon GetWeapon()
		{
			return _weapon;
		}

		public enum UObjTypeAnimationE
		{
			UObjTargetSign,
			UObjTrashSign,
			UObjDoorSign,
			UObjTimerSign,
			UObjExplosionTimerSign,
			UObjLightSign
		}

		public enum ObjectAiTypeE
		{
			GasTrap,
			Newspaper,
			Tree,
			PoliceCar,
			DoorsNormal,
			TreeTrap,
			BedCover,
			Telephone,
			PsychoTrigger,
			BookshelfTrap,
			FireExTrap,
			ElectricBoxTrap,
			Window,
			ItemSpawner,
			Refrigerator,
			Hatchway,
			HideBody,
			Blood,
			FireBarrelTrap,
			CarHorisontal,
			CarVertical,
			BombWithRemoteControll,
			Summoner,
			InflictDamageTimer,
			KillAndHideBodyAfterFall,
			DoorWithCollider,
			FireBBQ,
			AnimatedObject,
			InflictDamageInstant,
			RunRoofKonga,
			SwimmingPoolEnter,
			RoofFan,
			RoofBreach,
			RoofBungalow,
			RoofBreakRope,
			HorseTrap,
			ToiletTrap,
			LogsTrap,
			PoisonedFood,
			SawTrap,
			TowerTrap,
			FireTent,
			DoorWithColiderLocked,
			Campfire,
			Motorcycle,
			Disable,
			VegasLamborgini,
			VegasLamborginiBow,
			VegasWindow,
			FrightenFire,
			SmokeGranade,
			StrunningBomb,
			LawnMower,
			Wire,
			Panda,
			Bull,
			Water,
			BortBreach,
			SwimmingPoolPipeEnter,
			NeonFloor,
			Trap,
			PoisonInjection,
			SharkAttack,
			TutorialArrow,
			SpotLightLeft,
			SpotLightRight,
			OutsideVehicleLeftToRight,
			OutsideVehicleRightToLeft,
			RoomFire,
			Tornado,
			Sharknado,
			Shotgun,
			AcidSmokeTrap,
			HalloweenTorture,
			DoorBus,
			NinjaSmokeGrenade,
			WoodmanSaw,
			BillBoard,
			Fume,
			Escalator,
			Knight,
			YachtWindowsLights,
			PartyBusEnvironment,
			OutsideVehicleLeftToRightFast,
			ElectricGate,
			RobotTrap,
			GreenLight,
			Hydrant,
			AnimatedObjectRandomTime,
			BusExplosion,
			HippyBus,
			Tentacle,
			Eye,
			YachtSmoke,
			ZombieTrap,
			UObjOutsideFlyRightToLeft,
			Tank,
			DestructableBarrier,
			Hologram,
			SwampMan,
			ConstructionFloor,
			ConstructionWall,
			KnightTrap,
			SawTrap2,
			LampOil,
			Tractor,
			ToxicBarrel,
			BarrelBear,
			TV,
			TrapActive,
			BillBoardActive,
			GasActive,
			ItemRandomSpawner,
			Speaker,
			Table,
			Light,
			Enterteinment,
			BigLight,
			Decor,
			Stage1,
			Stage2,
			Stage3,
			AirHockey,
			SmokeDecor,
			GlassDoor,
			DjConsole,
			BillboardParty,
			Machine,
			Generator,
			Garbage,
			Pee,
			Toilet
		}
	}
}
