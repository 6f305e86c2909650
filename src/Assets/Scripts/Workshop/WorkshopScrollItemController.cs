using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Workshop.WallsManager;

namespace Assets.Scripts.Workshop
{
	/// <summary>
	/// Sorts a selector item by what its content holds, so a click builds the right kind of item.
	/// </summary>
	public static class WorkshopScrollItemController
	{
		/// <summary>
		/// Takes the content's components (only those it really has) and sets the item type from
		/// them; floors are the items listed under the Floor bookmark.
		/// </summary>
		public static void UpdateScrollItemToType(ScrollItemBase item)
		{
			if (item.ItemContainer == null)
			{
				return;
			}
			item.SpawnerTarget = item.ItemContainer.GetComponents<SpawnerTarget>().FirstOrDefault();
			item.SpawnerObjComp = item.ItemContainer.GetComponents<SpawnerObject>().FirstOrDefault();
			item.SpawnerNpcComp = item.ItemContainer.GetComponents<SpawnerNpc>().FirstOrDefault();
			item.BackgroundComp = item.ItemContainer.GetComponents<WorkshopBackgroundMono>().FirstOrDefault();
			item.WallComp = item.ItemContainer.GetComponents<WallItemConstructor>().FirstOrDefault();

			List<WorkshopSelectorObject.TypeGroupE> bookmarks = item.GetBookmarksList();
			if (item.BackgroundComp != null)
			{
				item.SetType(ScrollItemBase.ItemTypeE.BackgroundItem);
			}
			else if (item.WallComp != null)
			{
				item.SetType(ScrollItemBase.ItemTypeE.WallItem);
			}
			else if (bookmarks.Contains(WorkshopSelectorObject.TypeGroupE.Floor))
			{
				item.SetType(ScrollItemBase.ItemTypeE.FloorItem);
			}
			else if (item.SpawnerNpcComp != null)
			{
				item.SetType(ScrollItemBase.ItemTypeE.NpcSpawnerItem);
			}
			else if (item.SpawnerTarget != null)
			{
				item.SetType(ScrollItemBase.ItemTypeE.NodeItem);
			}
			else if (item.SpawnerObjComp != null)
			{
				item.SetType(bookmarks.Contains(WorkshopSelectorObject.TypeGroupE.Decor)
					? ScrollItemBase.ItemTypeE.DecorationsItem
					: ScrollItemBase.ItemTypeE.UsableObjectItem);
			}
		}
	}
}
