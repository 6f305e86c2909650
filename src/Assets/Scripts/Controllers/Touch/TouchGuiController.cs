/*
 * Static facade over the touch GUI prefab. Init instantiates "Gui/TouchGUI" and sets IsInited. The
 * instance's Start publishes Instance and caches the tk2d and touch GUI cameras and the panel
 * buttons, so the static converters and menu methods work only after Start. Update hides the Use
 * and Move buttons while TouchControll is on and copies TouchControll into TouchEnabled. Showing
 * the victim menu freezes time and places the attack button above the victim's face. Showing the
 * object menu highlights the object and places the use button above it. The hide methods return
 * the buttons to their rest positions and clear the highlight or NPC spot, and HideMenu also
 * resumes time.
 */
using Assets.Scripts;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Npc;
using Assets.Scripts.SceneObjects;
using UnityEngine;

namespace Assets.Scripts.Controllers.Touch
{
	public class TouchGuiController : MonoBehaviour
	{
		private Camera _tk2dGuiCamera;
		private Camera _touchGuiCamera;
		private GameObject _panel;

		public static bool IsInited;
		public static bool TouchEnabled { get; set; }
		public static bool IsGuiSelected { get; set; }
		
		public static bool TouchControll { get; set; }
		public static TouchGuiController Instance { get; private set; }

		/// <summary>
		/// A time scale of 0 pauses the game while the victim menu is open. NormalizeTime sets it
		/// back to 1.
		/// </summary>
		private const float TIME_SLOW = 0f;
		private const float TIME_NORMAL = 1f;
		/// <summary>
		/// Vertical offset, in scene units, above the victim's face or the object where the
		/// moveable button is placed.
		/// </summary>
		private const float SHIFT = 45f;

		private static NpcBase _victimNpc;
		private static UObjectBase _target;
		
		public static void Init()
		{
			var prefab = Instantiate(Resources.Load("Gui/TouchGUI")) as GameObject;
			if (prefab != null) prefab.name = "TouchGUI";
			prefab.transform.position = new Vector3(0f, 0f, 0f);
			IsInited = true;
		}

		#region UseInUnityEditor
		private GameObject _btnUse;
		private GameObject _btnAttack;
		private GameObject _btnDance;
		private GameObject _btnMove;
		
		#endregion

		private GameObject _btnAttackMoveable;
		private GameObject _btnUseMoveable;
		private Vector3 _btnAttackPos;
		private Vector3 _btnUsePos;


		private void Start()
		{
			Instance = this;
			var tk2DGuiCameraGameObject = GameObject.Find("tk2dGuiCamera");
			_tk2dGuiCamera = tk2DGuiCameraGameObject.GetComponent<Camera>();

			var touchGuiCameraGameObject = GameObject.Find("TouchGUI/Camera");
			_touchGuiCamera = touchGuiCameraGameObject.GetComponent<Camera>();

			_panel = GameObject.Find("TouchGUI/Panel");
			_btnUse = _panel.GetChildByName("Use");
			_btnAttack = _panel.GetChildByName("Attack");
			_btnDance = _panel.GetChildByName("Dance");
			_btnMove = _panel.GetChildByName("Move");
			_btnAttackMoveable = _panel.GetChildByName("AttackMoveable");
			_btnUseMoveable = _panel.GetChildByName("UseMoveable");
			_btnAttackPos = _btnAttackMoveable.transform.position;
			_btnUsePos = _btnUseMoveable.transform.position;

			
			TouchControll = true;
			// Update copies this again every frame anyway.
			TouchEnabled = TouchControll;
		}

		private void Update()
		{
			_btnUse.SetActive(!TouchControll);
			_btnMove.SetActive(!TouchControll);
			TouchEnabled = TouchControll;
		}

		public static Vector2 TouchToScene(Vector2 touch)
		{
			// The Vector2 argument reaches the camera with z = 0, and the z of the result is
			// dropped on return.
			return Instance._tk2dGuiCamera.ScreenToWorldPoint(touch);
		}

		public static Vector2 TouchToGUI(Vector2 touch)
		{
			// Maps a scene point to the screen through the tk2d camera, then into the touch GUI
			// camera's world, so a button can sit over a scene object.
			return Instance._touchGuiCamera.ScreenToWorldPoint(Instance._tk2dGuiCamera.WorldToScreenPoint(touch));
		}

		public static void ShowUObjectMenu(UObjectBase obj)
		{
			_target = obj;
			obj.HighlightState(true);
			Instance._btnUseMoveable.transform.position = 
			TouchToGUI(new Vector2(obj.transform.position.x, obj.transform.position.y + SHIFT));
		}
		
		public static void HideUObjectMenu()
		{
			// The button is restored before the null check, so it goes back even when no object is
			// selected.
			Instance._btnUseMoveable.transform.position = Instance._btnUsePos;
			if (_target == null)
				return;
			_target.HighlightState(false);
			_target = null;
		}
		
		public static void ShowVictimMenu(NpcBase victim)
		{
			_victimNpc = victim;
			Debug.Log("ShowVictimMenu "+victim.NameCache);
			_victimNpc.ShowNpcSpot();
			Time.timeScale = TIME_SLOW;
			Instance._btnAttackMoveable.transform.position = TouchToGUI(new Vector2(victim.Face.transform.position.x, victim.Face.transform.position.y + SHIFT));
		}

		public static void HideVictimMenu()
		{
			Instance._btnAttackMoveable.transform.position = Instance._btnAttackPos;
			if (_victimNpc == null)
				return;
			_victimNpc.HideNpcSpot();
			_victimNpc = null;
		}

		public static void HideMenu()
		{
			NormalizeTime();
			// Needs TouchController.Instance to exist already.
			TouchController.Instance.HideMenu();
			HideUObjectMenu();
			HideVictimMenu();
		}

		public static void NormalizeTime()
		{
			Time.timeScale = TIME_NORMAL;
		}
	}
}
