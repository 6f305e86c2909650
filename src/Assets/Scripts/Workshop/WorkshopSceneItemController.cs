using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Workshop.LevelManagement;
using UnityEngine;

namespace Assets.Scripts.Workshop
{
	/// <summary>
	/// Moves placed items with the cursor, frames the hovered item and clones items for copy and
	/// paste.
	/// </summary>
	public static class WorkshopSceneItemController
	{
		private static WorkshopEditItem _framedItem;

		public static WorkshopEditItem GetFramedItem()
		{
			return _framedItem;
		}

		/// <summary>
		/// Outlines the item with the frame gizmo, in the selected colour when it is selected.
		/// </summary>
		public static void AddItemToFrame(WorkshopEditItem item)
		{
			_framedItem = item;
			WorkshopObjFrameGizmo gizmo = WorkshopController.Instance.ObjFrameGizmo;
			if (gizmo.Clip == null || item.Clip == null)
			{
				return;
			}
			gizmo.WsTileWallGizmo.SetActive(true);
			gizmo.UpdateSize(item);
			gizmo.Clip.color = item.GetData().IsSelected ? gizmo.SelectedColor : gizmo.NormalColor;
		}

		public static void ClearFrameItem()
		{
			ClearFrameItemInstant();
		}

		public static void ClearFrameItemInstant()
		{
			_framedItem = null;
			WorkshopObjFrameGizmo gizmo = WorkshopController.Instance.ObjFrameGizmo;
			if (gizmo.Clip != null)
			{
				gizmo.WsTileWallGizmo.SetActive(false);
			}
		}

		public static bool IsAnyDragObject()
		{
			return WorkshopController.GetItemsList().Any(e => e.GetData().IsDragged);
		}

		/// <summary>
		/// Keeps each item's distance to the cursor for the drag that starts.
		/// </summary>
		public static void SetStartOffset(List<WorkshopEditItem> items, Vector2 mousePos)
		{
			items.ForEach(e => e.GetData().DragOffset = mousePos - (Vector2)e.Clip.transform.position);
		}

		public static void SavePrevPosCache(List<WorkshopEditItem> items)
		{
			items.ForEach(e => e.GetData().PrevPos = e.Clip.transform.position);
		}

		/// <summary>
		/// Dragged items follow the cursor at their offset, keeping their depth.
		/// </summary>
		public static void UpdateDragPos(Vector2 mousePos)
		{
			foreach (WorkshopEditItem e in WorkshopController.GetItemsList().Where(e => e.GetData().IsDragged))
			{
				Vector2 pos = mousePos - e.GetData().DragOffset;
				e.Clip.transform.position = new Vector3(pos.x, pos.y, e.Clip.transform.position.z);
			}
			if (_framedItem != null && _framedItem.GetData().IsDragged)
			{
				AddItemToFrame(_framedItem);
			}
		}

		/// <summary>
		/// A new scene object made from a copy of the item's spawner data, at the item's place. A copy
		/// for the buffer keeps the node name; a paste numbers it anew.
		/// </summary>
		public static WorkshopEditItem CloneWorkshopEditItem(WorkshopEditItem item, bool isCopying)
		{
			WorkshopEditItemData data = item.GetData();
			data.UpdateSpawnerData();
			GameObject clip = null;
			GameObject root = WorkshopController.Instance.ObjectRoot;
			if (data.UobjRef != null)
			{
				SpawnerController.CreateUObjectSpawner(WorkshopFileController.Copy(data.UobjRef.GetSpawnerData()));
				clip = SpawnerController.Instance.WorkshopGenerateUobjects().FirstOrDefault();
			}
			else if (data.TargetMonoRef != null)
			{
				clip = TargetController.CreateTarget(WorkshopFileController.Copy(data.TargetMonoRef.GetTargetSpawnerData()), !isCopying).gameObject;
				root = WorkshopController.Instance.NodesRoot;
			}
			else if (data.NpcSpawnerRef != null)
			{
				SpawnerNpc spawner = SpawnerController.CreateNpcSpawner(WorkshopFileController.Copy(data.NpcSpawnerRef.GetSpawnerData()));
				spawner.ShowWsLayer(true);
				clip = spawner.gameObject;
				root = WorkshopController.Instance.NpcRoot;
			}
			if (clip == null)
			{
				return null;
			}

			WorkshopEditItem cloned = new WorkshopEditItem(clip);
			cloned.GetData().ItemType = data.ItemType;
			cloned.GetData().IsIngameItem = data.IsIngameItem;
			GOManager.SetParent(root, clip, false);
			clip.transform.position = item.Clip.transform.position;
			return cloned;
		}
	}
}
