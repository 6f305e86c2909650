/*
 * Turns a scene object into a pickup that grants one item, chosen at random at Init from six fixed
 * candidates. Init shows the normal sprite, starts a timer that searches for the player, sets the
 * status text and marks the object as a spawner. When the player uses it, Use records the item as
 * opened in the save data, queues a drop of the first inventory item that passes CheckUseCount,
 * shows the find-item popup and adds the item to the inventory. Use then calls MoveTo, which
 * builds a diagonal stack of three copies of the item's sprite above the object.
 */
#region

using Assets.Scripts.Core;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.SaveGame;
using Assets.Scripts.Controllers.Npc;
using ItemTidE = Assets.Scripts.Item.ItemTemplate.ItemTidE;
using System.Collections.Generic;
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

#endregion

namespace Assets.Scripts.SceneObjects
{
    public class UObjItemRandomSpawnerAi : UObjectBase
    {
        /// <summary>
        /// Points at the container built by the latest MoveTo call; every Use creates a new one and
        /// overwrites this reference.
        /// </summary>
        private GameObject itemContainer;

        /// <summary>
        /// Holds this object's own queue for the delayed drop that Use schedules.
        /// </summary>
        private readonly TaskExecutor taskMAnager = new TaskExecutor();

        /// <summary>
        /// Candidate pool for the random pick; it holds six entries because Init calls
        /// SetRandomSawnedItem once.
        /// </summary>
        private readonly List<ItemTidE> _itemList = new List<ItemTidE>();

        public UObjItemRandomSpawnerAi()
        {
        }

        public override void Init(GameObject clip)
        {
            base.Init(clip);

            Normal.SetActive(true);
            HighLight.SetActive(false);
            AddTimer(RefreshRateSearch, SearchPlayerInRange);
            StatusBarText = Lang.Transl("Get item");
            // Use only grants the item when this flag is true, so it has to be set before Use can
            // run.
            itemSpawner = true;

            SetRandomSawnedItem();
        }

        private void SetRandomSawnedItem()
        {
            _itemList.Add(ItemTidE.Clothes);
            _itemList.Add(ItemTidE.Poison);
            _itemList.Add(ItemTidE.BombWithRemoteControll);
            _itemList.Add(ItemTidE.SmokeGranade);
            _itemList.Add(ItemTidE.StunningBomb);
            _itemList.Add(ItemTidE.Sneakers);

            // Random.Range with int arguments excludes the upper bound, so the index is 0 to 5 and
            // each of the six items is equally likely.
            spawnedItem = _itemList[Random.Range(0, _itemList.Count)];
        }

        public override void Use()
        {
            base.Use();
            Normal.SetActive(false);
            HighLight.SetActive(false);

            if (itemSpawner)
            {
                // If there is no save data, the item is not recorded as opened, but the rest of
                // Use still grants it.
                if (SaveGameController.Instance.GetSaveGameData() != null)
                {
                    SaveGameController.Instance.GetSaveGameData().OpenItem(spawnedItem);
                    SaveGameController.Instance.Save();
                }
                
                // The loop breaks after the first match, so at most one item is queued for
                // dropping on each Use.
                foreach (var item in NpcController.GetPlayer().GetInventory().GetInventoryList())
                    if (item != null && item.CheckUseCount())
                    {
                        taskMAnager.Pause(10);
                        taskMAnager.AddInstantTask(
                            new TaskAction(
                                delegate { NpcController.GetPlayer().BaseAiComp.DropItemSpawner(item.GetItemTid()); }));
                        break;
                    }

                GameController.Instance.findItemController.Show(spawnedItem);
                NpcController.GetPlayer().GetInventory().AddItem(spawnedItem);

                MoveTo();
                // The clip named "InvisibleItemSpawner" also tells NpcController to run its
                // merchant hand-over.
                if (Clip.name.Equals("InvisibleItemSpawner"))
                    NpcController.Instance.TakeItemFromMerchant();
            }
        }

        private void OnDestroy()
        {
            Destruct();
        }

        /// <summary>
        /// Builds a container under the GUI root, placed 7 units above the clip, and fills it with
        /// three freshly loaded copies of the spawned item's prefab.
        /// </summary>
        private void MoveTo()
        {
            itemContainer = new GameObject();
            itemContainer.SetActive(true);
            GOManager.SetParent(GameController.Instance.GuiContainer, itemContainer, true);

            GOManager.SetPosition(itemContainer, new Vector2(Clip.transform.position.x, Clip.transform.position.y + 7),
                false);

            var z = 0.0001f;
            var posX = 0;
            var posY = 0;
            // Each pass moves the next copy one unit right, one unit down and 0.0001 further in z:
            // (0,0,0.0001), (1,-1,0.0002), (2,-2,0.0003).
            for (var i = 0; i < 3; i++)
            {
                var obj = GOManager.LoadFromResources("Items/" + spawnedItem);

                var sprite = GOManager.GetChildByName(obj, "Normal").GetComponent<tk2dBaseSprite>();
                // Resets the scale to 1 and the tint to opaque white, so each copy shows at its
                // default look whatever the prefab was set to.
                sprite.scale = new Vector3(1.0f, 1.0f, 1.0f);
                sprite.color = new Color32(255, 255, 255, 255);

                GOManager.SetParent(itemContainer, obj, true);
                GOManager.SetPosition(obj, new Vector3(posX, posY, z), true);

                z += 0.0001f;
                posX += 1;
                posY -= 1;
            }
        }
    }
}
