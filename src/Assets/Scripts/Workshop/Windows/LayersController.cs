/*
 * Keeps one visibility flag and one lock flag per editor layer and applies them to workshop items.
 * Items are not stored per layer: each query maps an item's type to a layer with
 * GetLayerByItemType and filters WorkshopController's item list on the spot. Init must run before
 * any Set or IsItem call, because those look up the layer entry with First, which throws when no
 * entry matches. Destruct empties the list again.
 */
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Workshop.Windows
{
    internal class Layer
    {
        public LayersController.LayerE LayerType;
        public bool             IsVisible;
        public bool             IsLocked;

        public Layer(LayersController.LayerE layerType, bool isVisible, bool isLocked)
        {
            LayerType = layerType;
            IsVisible = isVisible;
            IsLocked  = isLocked;
        }
    }

    public static class LayersController
    {
        public enum LayerE
        {
            /// <summary>
            /// No gets no entry from Init, and GetLayerByItemType never returns it, so passing it
            /// to SetLayerVisibility or SetLayerLock finds no match.
            /// </summary>
            No       = 0,
            Walls    = 1,   
            Nodes    = 2, 
            People   = 3, 
            Furniture= 4, 
            Traps    = 5,
        }

        private static List<Layer> _layersList = new List<Layer>();

        /// <summary>
        /// Every layer starts visible and unlocked. Calling Init again without Destruct adds a
        /// second entry per layer, and lookups with First then read and write only the earliest
        /// one.
        /// </summary>
        public static void Init()
        {
            _layersList.Add(new Layer(LayerE.Furniture,    true, false));
            _layersList.Add(new Layer(LayerE.Nodes,        true, false));
            _layersList.Add(new Layer(LayerE.People,       true, false));
            _layersList.Add(new Layer(LayerE.Walls,        true, false));
            _layersList.Add(new Layer(LayerE.Traps,        true, false));
        }

        public static void ResetAllLayers()
        {
            // Reapplies the stored flags of every layer to all items currently mapped to that
            // layer.
            _layersList.ForEach(e =>
            {
                GetListbyType(e.LayerType).ForEach(b=>
                {
                    b.SetVisible(e.IsVisible);
                    b.SetLocked(e.IsLocked);
                });
            });
        }

        public static void SetLayerVisibility(LayerE layerType, bool state)
        {
            _layersList.First(e=>e.LayerType == layerType).IsVisible = state;
        }
        public static void SetLayerLock(LayerE layerType, bool state)
        {
            _layersList.First(e => e.LayerType == layerType).IsLocked = state;
        }

        public static bool IsItemVisible(WorkshopEditItem item)
        {
            return _layersList.First(e=>e.LayerType == GetLayerByItemType(item.GetData().ItemType)).IsVisible;
        }

        public static bool IsItemLocked(WorkshopEditItem item)
        {
            return _layersList.First(e => e.LayerType == GetLayerByItemType(item.GetData().ItemType)).IsLocked;
        }

        /// <summary>
        /// Wall and floor items share the Walls layer. Decorations, and any item type not listed
        /// here, fall into Furniture.
        /// </summary>
        public static LayerE GetLayerByItemType(ScrollItemBase.ItemTypeE itemType)
        {
            if (itemType == ScrollItemBase.ItemTypeE.WallItem || itemType == ScrollItemBase.ItemTypeE.FloorItem)
                return LayerE.Walls;
            if (itemType == ScrollItemBase.ItemTypeE.DecorationsItem)
                return LayerE.Furniture;
            if (itemType == ScrollItemBase.ItemTypeE.NodeItem)
                return LayerE.Nodes;
            if (itemType == ScrollItemBase.ItemTypeE.NpcSpawnerItem)
                return LayerE.People;
            if (itemType == ScrollItemBase.ItemTypeE.UsableObjectItem)
                return LayerE.Traps;
            return LayerE.Furniture;
        }

        /// <summary>
        /// Builds a new list on each call, so adding to or removing from the result does not change
        /// the workshop's own item list.
        /// </summary>
        public static List<WorkshopEditItem> GetListbyType(LayerE layer)
        {
            List<WorkshopEditItem> res = new List<WorkshopEditItem>();
            res = WorkshopController.GetItemsList()
                .Where(e => GetLayerByItemType(e.GetData().ItemType) == layer)
                .ToList();
            return res;
        }

        public static void Destruct()
        {
            _layersList.Clear();
        }
    }
}
