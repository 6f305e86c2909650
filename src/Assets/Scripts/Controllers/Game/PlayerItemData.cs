using System;
using System.Collections.Generic;

/// <summary>
/// The items one save slot owns: each bought item with its room, durability and supply stock.
/// </summary>
[Serializable]
public class PlayerItemData
{
    public int SlotId;
    public List<PlayerItemDataElement> Items = new List<PlayerItemDataElement>();

    [Serializable]
    public class PlayerItemDataElement
    {
        public int id;
        public int id_item;
        public int roomId;
        public int price;
        public string fnc;
        public string aiType;
        public string subType;
        public string sound;
        public int power;
        public int curHp;
        public int maxHp;
        public int useElectricity;
        public int supplyCount;
        public int maxSupplyCount;
        public int supplyPrice;
        public int supplyReloadPrice;
        public float startRadius;
        public int targetsSeed;

        /// <summary>
        /// Run whenever the supply count changes; set by the scene object, not saved.
        /// </summary>
        [NonSerialized]
        public Action OnUpdateSupply;

        public int GetSellPrice()
        {
            return price;
        }
    }
}
