/*
 * Button handlers for the touch GUI. Each button's held state is exposed through static flags
 * (Attack, Use, Dance, Rapid, UseItem, PickUp, Move) that other code can poll. Each press raises a
 * shared selection count that sets TouchGuiController.IsGuiSelected, and each release lowers it,
 * clearing the flag at zero. Several releases also clear the flag directly. The Attack, Move, Use
 * and Dance presses restore normal time and snap the move target back to the player. Dragging
 * Attack flips the player and nudges the button. Pressing Move hands MoveOnDragStart to
 * FrameCreator until the drag ends, and that method turns the drag offset into a clamped Move
 * vector.
 */
using Assets.Scripts;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Core;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Npc;
using UnityEngine;

namespace Assets.Scripts.Controllers.Touch
{
	public class KillerTouchGui : MonoBehaviour
	{
		/// <summary>
		/// Static, so it is shared by all instances. It counts the GUI buttons currently held.
		/// </summary>
		private static int _elementsSelectionCount;

		public void AddSelectedElement()
		{
			_elementsSelectionCount++;
			if (_elementsSelectionCount > 0)
				TouchGuiController.IsGuiSelected = true;
		}

		public void RemoveSelectedElement()
		{
			_elementsSelectionCount--;
			if (_elementsSelectionCount <= 0)
			{
				// Clamped so that extra releases cannot leave a negative count that later presses
				// would have to make up.
				_elementsSelectionCount = 0;
				TouchGuiController.IsGuiSelected = false;
			}
		}

		public void ButtonKillAll()
		{
			// The win is flagged as a cheat before every non-player NPC is killed.
			GameController.Instance.IsWinGameWithCheat = true;
			NpcController.GetNpcList().ForEach(e =>
			{
				if (!e.StatusData.IsPlayer)
					e.Kill();
			});
		}

		public void ButtonControll()
		{
			// TouchGuiController.Update reads this flag each frame to hide or show the Use and
			// Move buttons and to set TouchEnabled.
			TouchGuiController.TouchControll = !TouchGuiController.TouchControll;
			KillerTargetController.ResetPointToPlayer();
		}

		#region Control
		
		private UIButton _attackBtn;
		private Vector3 _posBtn;
		private Vector3 _prevPosBtn;
		private UIButton _moveBtn;
		private Vector3 _movePosBtn;
		private Vector3 _movePrevPosBtn;
		private const float BUTTON_SHIFT = 0.075f;
		public static bool Use { get; private set; }
		public static bool Attack { get; private set; }
		public static bool Dance { get; private set; }
		public static bool Rapid { get; private set; }
		public static bool UseItem { get; private set; }
		public static bool PickUp { get; private set; }
		public static Vector2 Move { get; private set; }

		private bool _movePressed;

		private void Start()
		{
			// Rest positions are captured here so drags can put the buttons back.
			_attackBtn = GameObject.Find("TouchGUI/Panel/Attack").GetComponent<UIButton>();
			_posBtn = _attackBtn.transform.position;
			_moveBtn = GameObject.Find("TouchGUI/Panel/Move").GetComponent<UIButton>();
			_movePosBtn = _moveBtn.transform.position;
		}

		public void AttackPress()
		{
			// The press position is the reference point for the drag direction in
			// AttackOnDragStart.
			_prevPosBtn = Input.mousePosition;
			AddSelectedElement();
			TouchGuiController.NormalizeTime();
			KillerTargetController.ResetPointToPlayer();
			Attack = true;
		}

		public void AttackOnDragStart()
		{
			// A positive dif means the pointer moved left of the press point. For a press at x =
			// 200 and a drag to 150, dif is 50, the player is flipped and the button moves 0.075
			// left. The shift starts from the current position, so repeated calls add up until
			// AttackOnDragEnd restores _posBtn.
			float dif = _prevPosBtn.x - Input.mousePosition.x;
			KillerTargetController.PlayerFlip(dif > 0);
			Vector3 pos = _attackBtn.transform.position;
			_attackBtn.transform.position = new Vector3(dif > 0 ? (pos.x - BUTTON_SHIFT) : (pos.x + BUTTON_SHIFT), pos.y, pos.z);
		}

		public void AttackOnDragEnd()
		{
			_attackBtn.transform.position = _posBtn;
		}

		public void AttackRelease()
		{
			RemoveSelectedElement();
			Attack = false;
			TouchGuiController.IsGuiSelected = false;
			TouchGuiController.HideVictimMenu();
		}

		public void MovePress()
		{
			_movePrevPosBtn = Input.mousePosition;
			AddSelectedElement();
			TouchGuiController.NormalizeTime();
			KillerTargetController.ResetPointToPlayer();
			_movePressed = true;
			// MoveOnDragEnd removes this registration again.
			FrameCreator.AddNormal(MoveOnDragStart, 0);
		}

		public void MoveOnDragStart()
		{
			// Ten pixels of drag gives full deflection. A drag 5 px right gives tam 0.5, and 30 px
			// right is clamped to 1. The y axis works the same way.
			float tam = -((_movePrevPosBtn.x - Input.mousePosition.x) / 10f);
			float tim = -((_movePrevPosBtn.y - Input.mousePosition.y) / 10f);
			if (tam > 1f)
				tam = 1f;
			else if (tam < -1f)
				tam = -1f;

			if (tim > 1f)
				tim = 1f;
			else if (tim < -1f)
				tim = -1f;

			Move = new Vector2(tam, tim);
			// The offset is measured from the rest position, so unlike the Attack drag it does not
			// build up.
			Vector3 pos = _movePosBtn;
			_moveBtn.transform.position = new Vector3((float)(pos.x + tam * BUTTON_SHIFT), (float)(pos.y + tim * BUTTON_SHIFT), pos.z);
		}

		public void MoveOnDragEnd()
		{
			_movePressed = false;
			_moveBtn.transform.position = _movePosBtn;
			FrameCreator.RemoveNormal(MoveOnDragStart);
		}

		public void MoveRelease()
		{
			RemoveSelectedElement();
			// Zeroed so that anything polling Move stops moving the player.
			Move = new Vector2(0, 0);
			TouchGuiController.IsGuiSelected = false;
		}

		public void UsePress()
		{
			AddSelectedElement();
			TouchGuiController.NormalizeTime();
			KillerTargetController.ResetPointToPlayer();
			Use = true;
		}

		public void UseRelease()
		{
			RemoveSelectedElement();
			Use = false;
			TouchGuiController.IsGuiSelected = false;
			TouchGuiController.HideUObjectMenu();
		}

		public void RapidPress()
		{
			AddSelectedElement();
			Rapid = true;
		}

		public void RapidRelease()
		{
			RemoveSelectedElement();
			Rapid = false;
		}

		public void UseItemPress()
		{
			AddSelectedElement();
			UseItem = true;
		}

		public void UseItemRelease()
		{
			RemoveSelectedElement();
			UseItem = false;
		}

		public void PickUpPress()
		{
			AddSelectedElement();
			PickUp = true;
		}

		public void PickUpRelease()
		{
			RemoveSelectedElement();
			PickUp = false;
		}

		public void DancePress()
		{
			AddSelectedElement();
			TouchGuiController.NormalizeTime();
			KillerTargetController.ResetPointToPlayer();
			Dance = true;
		}

		public void DanceRelease()
		{
			RemoveSelectedElement();
			Dance = false;
			TouchGuiController.IsGuiSelected = false;
		}

		#endregion

	}
}
