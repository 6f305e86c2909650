using System;
using System.Linq;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.SceneObjects;
using Assets.Scripts.Workshop.LevelManagement;
using Holoville.HOTween;
using UnityEngine;

namespace Assets.Scripts.Workshop
{
	/// <summary>
	/// A placed item of the editor: the scene object (Clip) with its selection, hover, drag, lock
	/// and visibility state.
	/// </summary>
	public class WorkshopEditItem
	{
		public GameObject Clip;

		private readonly WorkshopEditItemData _data = new WorkshopEditItemData();
		private bool _isVisible = true;
		private bool _isLocked;

		public WorkshopEditItem(GameObject clip, ScrollItemBase scrollItem = null)
		{
			Clip = clip;
			// Only components the object really has; a missing one stays null.
			_data.UobjRef = clip.GetComponents<UObjectBase>().FirstOrDefault();
			_data.TargetMonoRef = clip.GetComponents<TargetMono>().FirstOrDefault();
			_data.NpcSpawnerRef = clip.GetComponents<SpawnerNpc>().FirstOrDefault();

			if (scrollItem != null)
			{
				_data.ItemType = scrollItem.GetItemType();
				_data.IsIngameItem = scrollItem.IsIngameItem;
			}
			else if (_data.NpcSpawnerRef != null)
			{
				_data.ItemType = ScrollItemBase.ItemTypeE.NpcSpawnerItem;
			}
			else if (_data.TargetMonoRef != null)
			{
				_data.ItemType = ScrollItemBase.ItemTypeE.NodeItem;
			}
			else if (_data.UobjRef != null)
			{
				UObjectSpawnerData spawnerData = _data.UobjRef.GetSpawnerData();
				// A loaded object gets back the type its tool gave it, so it stays in its layer.
				_data.ItemType = spawnerData != null && spawnerData.ConstuctData != null && spawnerData.ConstuctData.IsWall
					? ScrollItemBase.ItemTypeE.WallItem
					: _data.UobjRef.aiType == UObjectBase.ObjectAiTypeE.ConstructionFloor ? ScrollItemBase.ItemTypeE.FloorItem
					: _data.UobjRef.aiType == UObjectBase.ObjectAiTypeE.Decor ? ScrollItemBase.ItemTypeE.DecorationsItem
					: ScrollItemBase.ItemTypeE.UsableObjectItem;
			}
		}

		public WorkshopEditItemData GetData()
		{
			return _data;
		}

		public void SetSelected(bool state)
		{
			bool changed = _data.IsSelected != state;
			_data.IsSelected = state;
			// The track window lists the selected nodes as the path being built.
			if (changed && _data.ItemType == ScrollItemBase.ItemTypeE.NodeItem && WindowsController.Instance.TrackCreatorWindow != null)
			{
				WindowsController.Instance.TrackCreatorWindow.UpdateSelectedNodes();
			}
			if (_data.UobjRef != null)
			{
				_data.UobjRef.IsSelected = state;
			}
			if (WorkshopSceneItemController.GetFramedItem() == this)
			{
				WorkshopSceneItemController.AddItemToFrame(this);
			}
		}

		/// <summary>
		/// The hovered item gets the frame gizmo.
		/// </summary>
		public void SetHovered(bool state)
		{
			_data.IsHovered = state;
			if (state)
			{
				WorkshopSceneItemController.AddItemToFrame(this);
			}
			else if (WorkshopSceneItemController.GetFramedItem() == this)
			{
				WorkshopSceneItemController.ClearFrameItem();
			}
		}

		public void SetDragged(bool state)
		{
			_data.IsDragged = state;
			if (_data.UobjRef != null)
			{
				_data.UobjRef.IsDragged = state;
			}
		}

		public void ResetToDefault()
		{
			SetDragged(false);
			SetSelected(false);
			SetHovered(false);
		}

		public bool IsVisible()
		{
			return _isVisible;
		}

		public void SetVisible(bool state)
		{
			_isVisible = state;
			Clip.SetActive(state);
			if (!state)
			{
				ResetToDefault();
			}
		}

		public bool IsLocked()
		{
			return _isLocked;
		}

		public void SetLocked(bool state)
		{
			_isLocked = state;
			if (state)
			{
				ResetToDefault();
			}
		}

		/// <summary>
		/// The item keeps this distance to the cursor when it is dragged.
		/// </summary>
		public void SetOffsetPos(Vector3 offset)
		{
			_data.DragOffset = offset;
		}

		public void TranslateObject(Vector2 shift)
		{
			Vector3 pos = Clip.transform.position;
			Clip.transform.position = new Vector3(pos.x + shift.x, pos.y + shift.y, pos.z);
		}

		public void FlipItem(bool conversely = false)
		{
			if (_data.UobjRef == null)
			{
				return;
			}
			_data.UobjRef.FlipX(conversely);
			if (_data.UobjRef.GetSpawnerData() != null)
			{
				_data.UobjRef.GetSpawnerData().IsFlipped = !_data.UobjRef.GetSpawnerData().IsFlipped;
			}
		}

		/// <summary>
		/// Puts the object on the given depth step (0 is its own depth); each step is 0.01 in z.
		/// </summary>
		public void ChangeDepth(int depth)
		{
			if (_data.UobjRef == null || _data.UobjRef.GetSpawnerData() == null || _data.UobjRef.GetZDepthMod() == depth)
			{
				return;
			}
			_data.UobjRef.SetZDepthMod(depth, Clip.transform.position.z);
		}

		/// <summary>
		/// What the cursor hits: the object's face, else the first renderer of the clip.
		/// </summary>
		public Renderer GetRendererObject()
		{
			if (_data.UobjRef != null && _data.UobjRef.Face != null)
			{
				return _data.UobjRef.Face.GetComponent<Renderer>();
			}
			return Clip.GetComponentInChildren<Renderer>();
		}

		/// <summary>
		/// The icon of a node or spawner, if the clip has one.
		/// </summary>
		public Renderer GetRenderIcon()
		{
			Transform icon = Clip.transform.Find("Icon");
			return icon != null ? icon.GetComponent<Renderer>() : null;
		}

		/// <summary>
		/// A short bounce when the item is bought.
		/// </summary>
		public void BuyItemTween()
		{
			Vector3 scale = Clip.transform.localScale;
			Clip.transform.localScale = scale * 1.2f;
			HOTween.To(Clip.transform, 0.2f, new TweenParms().Prop("localScale", scale));
		}

		/// <summary>
		/// Shrinks the item away, then runs onComplete.
		/// </summary>
		public void SellItemTween(Action onComplete)
		{
			HOTween.To(Clip.transform, 0.2f, new TweenParms().Prop("localScale", Vector3.zero).OnComplete(() => onComplete()));
		}

		/// <summary>
		/// Removes the scene object through its controller.
		/// </summary>
		public void Destruct()
		{
			if (WorkshopSceneItemController.GetFramedItem() == this)
			{
				WorkshopSceneItemController.ClearFrameItemInstant();
			}
			if (_data.UobjRef != null)
			{
				UObjectsController.DestructUObject(_data.UobjRef);
			}
			else if (_data.TargetMonoRef != null)
			{
				TargetController.RemoveTarget(_data.TargetMonoRef);
			}
			else if (_data.NpcSpawnerRef != null)
			{
				SpawnerController.RemoveFromSpawnerList(_data.NpcSpawnerRef);
				UnityEngine.Object.Destroy(Clip);
			}
			else
			{
				UnityEngine.Object.Destroy(Clip);
			}
		}
	}
}
