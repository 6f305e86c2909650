/*
 * Serializable unlock record for one item type, created locked; OpenItem opens it for good.
 * SaveGameData holds one record per item in its item pool and answers IsOpenItem from it.
 */
using System;
using Assets.Scripts.Item;

namespace Assets.Scripts.Controllers.Game.SaveGame
{
    [Serializable]
    public class SaveGameItemData
    {
        private ItemTemplate.ItemTidE item_tid;
        private bool open;

        public SaveGameItemData(ItemTemplate.ItemTidE tid)
        {
            item_tid = tid;
            open = false;
        }

        public void OpenItem()
        {
            open = true;
        }

        public ItemTemplate.ItemTidE ItemTid
        {
            get
            {
                return item_tid;
            }
        }

        public bool IsOpen
        {
            get
            {
                return open;
            }
        }
    }
}
