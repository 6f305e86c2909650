/*
 * Keeps the items owned by one NPC as a list of ItemTemplate objects, each created with that NPC
 * as its owner. AddItem replaces the whole contents with one new item, and the query methods scan
 * the list by item id or item kind. The Use methods call Use on each matching item that is not
 * used or locked. Clear and DestroyItem call Destruct on items, so any removal path should go
 * through them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Assets.Scripts.Item;


namespace Assets.Scripts.Npc
{
    public class NpcInventory
    {
        /// <summary>
        /// Owner handed to every ItemTemplate that AddItem creates.
        /// </summary>
        private NpcBase _npc;
        private List<ItemTemplate> inventory = new List<ItemTemplate>();

        public NpcInventory(NpcBase npc)
        {
            _npc = npc;
        }

        public void AddItem(ItemTemplate.ItemTidE tid)
        {
            // Clear runs first, destructing and removing every existing item, so after AddItem the
            // list holds exactly the one new item.
            Clear();
            ItemTemplate tmpItem = new ItemTemplate(_npc);
            tmpItem.Create(tid);

            inventory.Add(tmpItem);
        }

        // IsUsed,IsLocked
        public bool AvailableItem(ItemTemplate.ItemTidE tid)
        {
            foreach (ItemTemplate item in inventory)
            {
                if (item.GetItemTid().Equals(tid))
                {
                    // A match must be unused, unlocked and pass CheckUseCount; the first matching
                    // item that qualifies returns true at once, and matches that fail are skipped.
                    if ( (item.IsUsed() == false) && (item.IsLocked() == false) && (item.CheckUseCount()))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        // IsUsed,IsLocked
        public bool UseItem(ItemTemplate.ItemTidE tid)
        {
            foreach (ItemTemplate item in inventory)
            {
                if (item.GetItemTid().Equals(tid))
                {
                    // Unlike AvailableItem, this check leaves out CheckUseCount, and it does not
                    // stop at the first match: every matching item that passes is used.
                    if ((item.IsUsed() == false) && (item.IsLocked() == false))
                    {
                        item.Use();
                    }
                }
            }
            return false;
        }


        public List<ItemTemplate> GetInventoryList()
        {
            // Returns the live list rather than a copy, so callers that add or remove entries
            // change this inventory directly.
            return inventory;
        }


        public void UseWeaponItem()
        {
            foreach (ItemTemplate item in inventory)
            {
                if (item.IsWeapon() == true)
                {
                    // Every weapon item that passes all three checks is used in the same pass, not
                    // just the first one.
                    if ( (item.IsUsed() == false) && (item.IsLocked() == false) && (item.CheckUseCount()))
                    {
                        item.Use();
                    }
                }
            }
        }

        public void UseUserItem()
        {
            foreach (ItemTemplate item in inventory)
            {
                if (item.IsNpcEffect() == true)
                {
                    // Same rule as UseWeaponItem, applied to items that report IsNpcEffect.
                    if ((item.IsUsed() == false) && (item.IsLocked() == false) && (item.CheckUseCount()))
                    {
                        item.Use();
                    }
                }
            }
        }

        public bool HasBaton()
        {
            foreach (ItemTemplate item in inventory)
            {
                if (item.GetItemTid().Equals(ItemTemplate.ItemTidE.Baton))
                {
                    return true;
                }
            }
            return false;
        }

        public bool ItemExists(ItemTemplate.ItemTidE tid)
        {
            foreach (ItemTemplate item in inventory)
            {
                if (item.GetItemTid().Equals(tid))
                {
                    return true;
                }
            }
            return false;
        }


        public void Clear()
        {
            // Destruct runs on every item before the list is emptied, so no item leaves the list
            // without it.
            inventory.ForEach(e => e.Destruct());
            inventory.Clear();
        }

        private void DestroyItem( ItemTemplate.ItemTidE tid )
        {
            inventory.ForEach(e => 
                                {
                                    if ( e.GetItemTid() == tid )
                                    {
                                        e.Destruct();
                                    }
                                }
                              );
        }
    }
}
