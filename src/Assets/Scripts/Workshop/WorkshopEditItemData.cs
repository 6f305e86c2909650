using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.SceneObjects;
using UnityEngine;

namespace Assets.Scripts.Workshop
{
	/// <summary>
	/// Editor state of one placed item and the scene component it stands for (an object, a node
	/// target or an NPC spawner).
	/// </summary>
	public class WorkshopEditItemData
	{
		/// <summary>
		/// What an NPC does after its last track.
		/// </summary>
		public enum OnCompleteTracksE
		{
			Default,
			Nothing,
			Repeat
		}

		public UObjectBase UobjRef;
		public TargetMono TargetMonoRef;
		public SpawnerNpc NpcSpawnerRef;
		public ScrollItemBase.ItemTypeE ItemType = ScrollItemBase.ItemTypeE.Unidentified;

		public bool IsSelected;
		public bool IsHovered;
		public bool IsDragged;
		public bool IsBlocked;
		public bool IsIngameItem;
		public bool IsNewlyCreated;
		public bool IsNewlyPurchased;

		/// <summary>
		/// Frame of the last click, 0 when never clicked.
		/// </summary>
		public int LastClickedDelta;
		/// <summary>
		/// Cursor minus item position while dragging; the item follows the cursor at this distance.
		/// </summary>
		public Vector2 DragOffset;
		/// <summary>
		/// Position when the current drag began.
		/// </summary>
		public Vector3 PrevPos;

		/// <summary>
		/// Selected or dragged objects can be flipped.
		/// </summary>
		public bool IsFlipable()
		{
			return UobjRef != null && (IsSelected || IsDragged);
		}

		public bool IsConstructable(UObjectContructorData.SpriteBaseTypeE type)
		{
			return UobjRef != null && UobjRef.GetSpawnerData() != null && UobjRef.GetSpawnerData().ConstuctData != null
				&& UobjRef.GetSpawnerData().ConstuctData.SpriteBaseType == type;
		}

		public void UpdatePlayerItemID(int id)
		{
			if (UobjRef == null)
			{
				return;
			}
			UobjRef.playerItemId = id;
			// An object bound to a bought item is equipment: its item data, fun and electricity apply.
			UobjRef.IsEquipment = id > 0;
			if (UobjRef.GetSpawnerData() != null)
			{
				UobjRef.GetSpawnerData().playerItemId = id;
			}
		}

		/// <summary>
		/// Writes the item's current place into the spawner data that the level file saves.
		/// </summary>
		public void UpdateSpawnerData()
		{
			if (UobjRef != null && UobjRef.GetSpawnerData() != null)
			{
				UobjRef.GetSpawnerData().Position = UobjRef.Clip.transform.position;
			}
			if (TargetMonoRef != null)
			{
				TargetMonoRef.GetTargetSpawnerData().Position = TargetMonoRef.transform.position;
			}
			if (NpcSpawnerRef != null)
			{
				NpcSpawnerRef.GetSpawnerData().Position = NpcSpawnerRef.transform.position;
			}
		}
	}
}
