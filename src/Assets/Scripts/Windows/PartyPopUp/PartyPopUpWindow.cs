/*
 * Builds and places a room info pop-up that shows a room's icon, title, cost and capacity, with a
 * list of people filled in by a PartyPopUpItem. Init loads the prefab and caches its child widgets
 * by name, so it must run before Show. Show first fills the labels and the item list, then queues
 * a task on _taskManager. After a pause, that task picks one of four background shapes and a
 * position that keep the pop-up inside fixed screen limits, and then shows the window.
 * HideOutWindow and Destruct clean the same executor, and the hide also resets the item alpha.
 */
using System;
using UnityEngine;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;


namespace Assets.Scripts.Windows.PartyPopUp
{
	public class PartyPopUpWindow : WindowBase
	{
		/// <summary>
		/// Selects which of the four background sprites is visible. The name says which side of the
		/// anchor point the pop-up sits on and whether it opens downward.
		/// </summary>
		private enum BgTypeE {
			Left,
			Right,
			LeftDown,
			RightDown,
		};

		private UILabel _titleLable, _roomNameLable, _capacityNameLable, _costLabel, _capacityLabel;
		private UIWidget _anchor, _anchorCapacity;
		private UISprite _bgLeft, _bgLeftDown, _bgRight, _bgRightDown, _titleBg, _topBg, _textBg;
		private GameObject _scaleContainer;
		private UISprite _icon;
		/// <summary>
		/// Gap from the anchor point for the default left placement. Its x is mirrored when the
		/// pop-up flips to the other side, and its y is kept in every case.
		/// </summary>
		private Vector3 offsetLeft = new Vector3(50f, 55f, 0f), _offsetLeftScale;
		private TaskExecutor _taskManager = new TaskExecutor();

		private const int MIN_WIDTH = 180;
		private float _widthScreen = 400f, _scaleIcons = 1f, _scaleRatio = 1f;
		private int _prevLine = -1;
		private PartyPopUpItem _items;
		private float _maxHeight;

		public PartyPopUpWindow()
		{
		}

		public WindowBase Init(WindowsController.WindowTidE windowtid)
		{
			// Instantiates the prefab under the NGUI root and hands its panel to base.Init. All
			// the child lookups below start from DragContent and come after that call.
			UIPanel gg = NGUITools.AddChild(WindowsController.NguiRoot.gameObject,
			                                Resources.Load<GameObject>(@"Windows/PartyPopUp/PartyPopUp")).GetComponent<UIPanel>();
			base.Init(gg, windowtid);
			_titleLable = DragContent.gameObject.GetChildByName("TitleLable").GetComponent<UILabel>();
			_roomNameLable = DragContent.gameObject.GetChildByName("RoomNameLabel").GetComponent<UILabel>();
			_anchor = _roomNameLable.gameObject.GetChildByName("Anchor").GetComponent<UIWidget>();
			_costLabel = _anchor.gameObject.GetChildByName("CostLable").GetComponent<UILabel>();

			{
				_capacityNameLable = DragContent.gameObject.GetChildByName("CapacityNameLabel").GetComponent<UILabel>();
				_anchorCapacity = _capacityNameLable.gameObject.GetChildByName("Anchor").GetComponent<UIWidget>();
				_capacityLabel = _anchorCapacity.gameObject.GetChildByName("CapacityLable").GetComponent<UILabel>();
			}

			_bgLeft = GOManager.GetChildByName(DragContent.cachedGameObject, "BackgroundLeft").GetComponent<UISprite>();
			_bgLeftDown = GOManager.GetChildByName(DragContent.cachedGameObject, "BackgroundLeftDown").GetComponent<UISprite>();
			_bgRight = GOManager.GetChildByName(DragContent.gameObject, "BackgroundRight").GetComponent<UISprite>();
			_bgRightDown = GOManager.GetChildByName(DragContent.cachedGameObject, "BackgroundRightDown").GetComponent<UISprite>();
			_titleBg = GOManager.GetChildByName(DragContent.cachedGameObject, "TitleBg").GetComponent<UISprite>();
			_topBg = GOManager.GetChildByName(DragContent.cachedGameObject, "Top").GetComponent<UISprite>();

			_textBg = GOManager.GetChildByName(DragContent.gameObject, "TextBg").GetComponent<UISprite>();

			// The item helper shares the text background and title label, so it can size the
			// people list against them.
			_items = new PartyPopUpItem(DragContent.gameObject, _textBg, _titleLable);

			_scaleContainer = DragContent.gameObject.GetChildByName("Scale");
			_icon = _scaleContainer.gameObject.GetChildByName("Icon").GetComponent<UISprite>();

			SetPosition(new Vector3(0, 100));

			_taskManager.updateType = TaskExecutor.UpdateTypeE.Normal;
			return this;
		}

		private void SetDataInLabel(RoomData roomData)
		{
			// With no icon widget or no icon name, the method returns before any label is touched,
			// so the labels keep the previous room's text.
			if(_icon == null || string.IsNullOrEmpty(roomData.icon)) {
				return;
			}
			string costLable = Lang.Transl(@"Cost") + ":";
			string capacityLabel = Lang.Transl(@"Capacity") + ":";

			string cost;

			{
				// The displayed cost is the room cost after the day-event adjustment, not the raw
				// table value.
				int nValue = DayEventsController.ProcessValueByDay(roomData.cost, DayEventsController.DayEventType.CostRoom); 
				cost = nValue.ToString();
			}

			string capacity = roomData.square.ToString();

			SetSprite(_icon, roomData.icon);

			// ResizeFreely lets the label take the natural width of the title. The check below can
			// then read that width and widen short titles to MIN_WIDTH. For example, a 120-unit
			// title becomes a 180-wide clamped label.
			_titleLable.overflowMethod = UILabel.Overflow.ResizeFreely;
			SetTitle(roomData.name);

			if(_titleLable.localSize.x < MIN_WIDTH) {
				_titleLable.overflowMethod = UILabel.Overflow.ClampContent;
				_titleLable.width = MIN_WIDTH;
			}

			SetRoomsLable(costLable);
			SetCostLable(cost);

			SetCapacityNameLable(capacityLabel);
			SetCapacityLable(capacity);
		}

		private void SetSprite(UISprite icon, string spriteName)
		{
			// MakePixelPerfect sizes the sprite to its source. The anchors are then set to plus
			// and minus half that width, so a 64-wide icon gets -32 and 32 and stays centred.
			icon.spriteName = spriteName;
			icon.MakePixelPerfect();

			int s_with = icon.width / 2;
			icon.leftAnchor.absolute = -s_with;
			icon.rightAnchor.absolute = s_with;
		}

		public void ResPos()
		{
			_items.ResetPeoplePos();
		}

		public void SetAlpha()
		{
			_items.SetAlpha();
		}

		public void Show(RoomData roomData, Vector3 position)
		{
			_items.GetPeoples();
			SetDataInLabel(roomData);

			Vector3 curPos = new Vector3();

			curPos = position + offsetLeft;

			_items.SetPictureItem(roomData);

			// The default left background is set before the deferred task measures it.
			_items.ChangePositionLine();

			SetBg(BgTypeE.Left);

			_taskManager.Clean();
			_taskManager.Pause(3);
			// Placement runs in a queued task after Pause(3), so the sizes of _bgLeft, _titleBg
			// and _topBg are read at that later time.
			_taskManager.AddInstantTask(new TaskAction(() => {
				// Worked example with position.x = 700 and _bgLeft.width = 300: length = 700 + 50
				// + 300 = 1050. That is at least 960, so the pop-up moves to x = 700 - 50 - 300 =
				// 350 with the right background.
				float length = position.x + offsetLeft.x + _bgLeft.width;
				float lengthOut = position.y - _bgLeft.height + _titleBg.height / 2f + offsetLeft.y;
				float lengthTop = position.y + _titleBg.height / 2f + _topBg.height + offsetLeft.y;

				if(length >= 960) {
					curPos = position + new Vector3(-offsetLeft.x - _bgLeft.width, offsetLeft.y, 0f);
					SetBg(BgTypeE.Right);

					// Worked example with position.y = -300, a background height of 320 and a
					// title height of 40: lengthOut = -300 - 320 + 20 + 55 = -545. That is at most
					// -540, so the y is moved to -300 + 320 - 20 = 0.
					if(lengthOut <= -540) {
						SetBg(BgTypeE.RightDown);
					}
				}

				// A pop-up that would pass the top limit is pinned at y = 395. The bottom check
				// after this still overrides the y if it also applies.
				if(lengthTop > 540) {
					curPos = new Vector3(curPos.x, 395f, 0f);
				}

				if(lengthOut <= -540) {
					curPos = new Vector3(curPos.x, position.y + _bgLeft.height - _titleBg.height / 2f, 0f);

					// When the pop-up was already flipped right, RightDown was chosen above, so
					// LeftDown is only used on the left side.
					if(length < 960) {
						SetBg(BgTypeE.LeftDown);
					}
				}

				SetPosition(curPos);
				_items.ResizeWindow();
				ShowInWindow(null);
			}), false);
		}

		private void SetBg(BgTypeE type)
		{
			// All four backgrounds are hidden first, so exactly one of them is visible after the
			// switch.
			_bgLeft.alpha = 0f;
			_bgRight.alpha = 0f;
			_bgLeftDown.alpha = 0f;
			_bgRightDown.alpha = 0f;

			switch(type) {
				case BgTypeE.Left:
					_bgLeft.alpha = 1f;
					break;

				case BgTypeE.Right:
					_bgRight.alpha = 1f;
					break;

				case BgTypeE.LeftDown:
					_bgLeftDown.alpha = 1f;
					break;

				case BgTypeE.RightDown:
					_bgRightDown.alpha = 1f;
					break;
			}
		}

		private void SetTitle(string text)
		{
			_titleLable.text = text.ToUpper();
		}

		private void SetRoomsLable(string text)
		{
			_roomNameLable.text = text;
		}

		private void SetCostLable(string text)
		{
			_costLabel.text = text;
		}

		private void SetCapacityLable(string text)
		{
			_capacityLabel.text = text;
		}

		private void SetCapacityNameLable(string text)
		{
			_capacityNameLable.text = text;
		}

		public override void HideOutWindow(Action onHide = null)
		{
			// The hide resets item alpha, then runs the caller's callback.
			Action callerOnHide = onHide;
			// The callback is wrapped so the item alpha is reset before the caller's own action
			// runs.
			onHide = () => {
				_items.SetAlpha();
				if(callerOnHide != null) {
					callerOnHide();
				}
			};
			// Show queues its placement and its ShowInWindow call on this executor, and the
			// executor is cleaned here as well before the base hide.
			_taskManager.Clean();

			base.HideOutWindow(onHide);
		}

		public override void Destruct()
		{
			base.Destruct();
			_items.Destruct();
			_taskManager.Destruct();
		}
	}
}
