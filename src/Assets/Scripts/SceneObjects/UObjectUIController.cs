/*
 * Owns the UI parts drawn over one scene object. All of them are children of its "SignAnchor" and
 * sit at positions from that anchor's UObjectAnchorController. Init must run first, because it
 * finds or creates the anchor and its controller, which every loader uses. Each part is loaded
 * from Resources, either by an explicit Init call or lazily by its getter.
 * RepositionButtonsAndSigns moves the loaded parts when the anchor switches coordinates. Destruct
 * tears down the edit UI and then the anchor with everything under it.
 */
using Assets.Scripts.Controllers.Objects;
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The signs and controls shown over a scene object, all under its "SignAnchor": the type
	/// sign (or a forced one such as a timer), the locked sign, and for items the progress bar,
	/// the supply button, the item icon, the health points and the edit buttons. Each part is
	/// made on first use.
	/// </summary>
	public class UObjectUIController
	{
		private UObjectBase _uobj;
		private GameObject _signAnchor;
		private UObjectAnchorController _anchorController;
		private GameObject _lockedSign;
		private tk2dSpriteAnimator _typeSign;
		private string _typeAnimation;
		/// <summary>
		/// While set, ShowUObjTypeSign does nothing, so a forced sign such as a timer is not
		/// replaced by the normal type sign; HideForcedTypeSign clears it.
		/// </summary>
		private bool _isForced;
		private ProgressBarController _progressBar;
		private UObjButtonWrapper _supplyButton;
		private UObjectItemIconController _itemIcon;
		private GameObject _healthPoints;
		private UObjectEditUIController _editUI;

		public UObjectUIController(UObjectBase uobj)
		{
			_uobj = uobj;
		}

		public void Init()
		{
			_signAnchor = GOManager.GetChildByName(_uobj.Clip, "SignAnchor");
			if (_signAnchor == null)
			{
				// A prefab without an anchor gets an empty one, so the loaders below always have a
				// parent.
				_signAnchor = new GameObject("SignAnchor");
				GOManager.SetParent(_uobj.Clip, _signAnchor, true);
			}
			_anchorController = _signAnchor.GetComponent<UObjectAnchorController>();
			if (_anchorController == null)
			{
				_anchorController = _signAnchor.AddComponent<UObjectAnchorController>();
			}
		}

		public GameObject GetSignAnchor()
		{
			return _signAnchor;
		}

		public UObjectAnchorController GetSignAnchorController()
		{
			return _anchorController;
		}

		public void FlipSignAnchor()
		{
			// Negates the anchor's x offset, e.g. 20 becomes -20; a second call restores it.
			GOManager.SetX(_signAnchor, -_signAnchor.transform.localPosition.x, true);
		}

		private GameObject LoadPart(string path, Vector3 localPos)
		{
			// Every part is parented to the anchor, which is why destroying the anchor in Destruct
			// removes them all.
			GameObject go = GOManager.LoadFromResources(path, _signAnchor);
			GOManager.SetPosition(go, localPos, true);
			return go;
		}

		public void InitUobjSignLocked()
		{
			_lockedSign = LoadPart("Stuff/UObjSignLocked", Vector3.zero);
			_lockedSign.SetActive(false);
		}

		public void SetActiveSignLocked(bool state)
		{
			if (_lockedSign != null)
			{
				_lockedSign.SetActive(state);
			}
		}

		public void InitUobjTypeSignAnimation()
		{
			_typeSign = LoadPart("Stuff/UObjTypeSign", _anchorController.TypeSignAnimationPos()).GetComponent<tk2dSpriteAnimator>();
			_typeSign.gameObject.SetActive(false);
		}

		public void SetTypeSignAnimation(string animation)
		{
			_typeAnimation = animation;
		}

		public void ShowUObjTypeSign()
		{
			if (!_isForced)
			{
				PlayTypeSign(_typeAnimation);
			}
		}

		public void HideUObjTypeSign()
		{
			if (_typeSign != null)
			{
				_typeSign.gameObject.SetActive(false);
			}
		}

		public void ShowForcedTypeSign(string animation)
		{
			_isForced = true;
			PlayTypeSign(animation);
		}

		public void HideForcedTypeSign()
		{
			_isForced = false;
			HideUObjTypeSign();
		}

		private void PlayTypeSign(string animation)
		{
			// With no loaded sign or no animation name, nothing happens. With a name the animator
			// lacks, the sign is still shown but keeps its current clip.
			if (_typeSign == null || string.IsNullOrEmpty(animation))
			{
				return;
			}
			_typeSign.gameObject.SetActive(true);
			if (_typeSign.GetClipByName(animation) != null)
			{
				_typeSign.Play(animation);
			}
		}

		/// <summary>
		/// Makes every part an item shows, and the edit buttons.
		/// </summary>
		public void InitUIEquipment()
		{
			// These calls are made for their lazy creation; the supply button and the health
			// points start hidden.
			GetProgressBarController();
			GetSupplyButton().SetActive(false);
			InitItemIcon();
			GetInventoryHealthPoints().SetActive(false);
			// The edit UI has no getter; it exists only after this call, which is what
			// IsEditUIHover and Destruct check for.
			_editUI = new UObjectEditUIController(LoadPart("Stuff/UObjEditUI", Vector3.zero), _uobj);
		}

		public ProgressBarController GetProgressBarController()
		{
			if (_progressBar == null)
			{
				_progressBar = LoadPart("Stuff/ProgressBarSquare", _anchorController.ProgressBarPos()).GetComponent<ProgressBarController>();
				_progressBar.Init(ProgressBarController.ProgressBarTypeE.Small);
			}
			return _progressBar;
		}

		public UObjButtonWrapper GetSupplyButton()
		{
			if (_supplyButton == null)
			{
				// Pressing the button calls the object's TryAddTableToSupply.
				_supplyButton = new UObjButtonWrapper(LoadPart("Stuff/UObjSupplyButton", _anchorController.SupplyButtonPos()), _uobj.TryAddTableToSupply);
			}
			return _supplyButton;
		}

		/// <summary>
		/// The supply button shows for a table or air hockey that works and is not full.
		/// </summary>
		public void CheckAiTypeAndEnableSupplyBtn()
		{
			var data = _uobj.GetPlayerItemData();
			bool supplied = _uobj.aiType == UObjectBase.ObjectAiTypeE.Table || _uobj.aiType == UObjectBase.ObjectAiTypeE.AirHockey;
			// Example: a Table at supplyCount 3 of maxSupplyCount 5 that passes CheckItemEnable
			// shows the button; at 5 of 5, or with no player item data, it is hidden.
			GetSupplyButton().SetActive(supplied && data != null && _uobj.CheckItemEnable() && data.supplyCount < data.maxSupplyCount);
		}

		public void EnableControllButton()
		{
			GetSupplyButton().SetActive(true);
		}

		public void DisableButtons()
		{
			GetSupplyButton().SetActive(false);
		}

		public void InitItemIcon()
		{
			GetItemIconController();
		}

		public UObjectItemIconController GetItemIconController()
		{
			if (_itemIcon == null)
			{
				_itemIcon = new UObjectItemIconController(LoadPart("Stuff/UObjItemIcon", _anchorController.GetIconPos()));
			}
			return _itemIcon;
		}

		public void ShowItemFun(bool value)
		{
			GetItemIconController().ShowFun(value);
		}

		public void ShowItemMod(bool value)
		{
			GetItemIconController().ShowMod(value);
		}

		public void ShowItemElectricity(bool value)
		{
			GetItemIconController().ShowElectricity(value);
		}

		public GameObject GetInventoryHealthPoints()
		{
			if (_healthPoints == null)
			{
				_healthPoints = LoadPart("Stuff/InventoryHealthPoints", _anchorController.InventoryHealthPointsPos());
			}
			return _healthPoints;
		}

		public void SetInventoryHealthPointsActive(bool value)
		{
			GetInventoryHealthPoints().SetActive(value);
		}

		/// <summary>
		/// A table turned upright uses the anchors' alternate pairs; the parts move with them.
		/// </summary>
		public void RepositionButtonsAndSigns(bool horizontal)
		{
			// Alternate coordinates are used when the table is not horizontal. Only the progress
			// bar, icon and health points move; the supply button, type sign and locked sign stay
			// where they were loaded.
			_anchorController.NeedUseAltCoord(!horizontal);
			if (_progressBar != null)
			{
				GOManager.SetPosition(_progressBar.gameObject, _anchorController.ProgressBarPos(), true);
			}
			if (_itemIcon != null)
			{
				GOManager.SetPosition(_itemIcon.Clip, _anchorController.GetIconPos(), true);
			}
			if (_healthPoints != null)
			{
				GOManager.SetPosition(_healthPoints, _anchorController.InventoryHealthPointsPos(), true);
			}
		}

		public bool IsEditUIHover()
		{
			return _editUI != null && _editUI.IsHover;
		}

		public void Destruct()
		{
			if (_editUI != null)
			{
				_editUI.Destruct();
			}
			GOManager.Destroy(_signAnchor);
		}
	}
}
