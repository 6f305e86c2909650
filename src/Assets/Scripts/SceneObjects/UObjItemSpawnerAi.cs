/*
 * Turns a scene object into a pickup that grants spawnedItem, which this class never assigns
 * itself. Init shows the normal sprite, starts a timer that searches for the player and sets the
 * status text. Use records the item in the save data, queues a drop of the first inventory item
 * that passes CheckUseCount, shows the find-item popup and adds the item to the inventory. It then
 * calls MoveTo to draw a stack of three item sprites above the object.
 */
#region

using Assets.Scripts.Core;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.SaveGame;
using Assets.Scripts.Controllers.Npc;
using UnityEngine;
using Assets.Scripts.Core.GameObjectManager;

#endregion

namespace Assets.Scripts.SceneObjects
{
    public class UObjItemSpawnerAi : UObjectBase
    {
        private GameObject itemContainer;

        /// <summary>
        /// Holds this object's own queue for the delayed drop that Use schedules.
        /// </summary>
        private readonly TaskExecutor taskMAnager = new TaskExecutor();

        public UObjItemSpawnerAi()
        {
        }

        public override void Init(GameObject clip)
        {
            base.Init(clip);

            Normal.SetActive(true);
            HighLight.SetActive(false);
            AddTimer(RefreshRateSearch, SearchPlayerInRange);
            StatusBarText = Lang.Transl("Get item");
        }

        public override void Use()
        {
            base.Use();
            Normal.SetActive(false);
            HighLight.SetActive(false);

            // This class never sets itemSpawner, so when it is false, Use only runs base.Use and
            // hides both sprites.
            if (itemSpawner)
            {
                // Without save data the item is still shown and added, but not recorded as opened.
                if (SaveGameController.Instance.GetSaveGameData() != null)
                {
                    SaveGameController.Instance.GetSaveGameData().OpenItem(spawnedItem);
                    SaveGameController.Instance.Save();
                }
                
                // Only the first item that passes CheckUseCount is queued for dropping; the break
                // ends the loop after it.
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
                // For the clip named "InvisibleItemSpawner", Use also calls the merchant hand-over
                // on NpcController.
                if (Clip.name.Equals("InvisibleItemSpawner"))
                    NpcController.Instance.TakeItemFromMerchant();
            }
        }

        private void OnDestroy()
        {
            Destruct();
        }

        /// <summary>
        /// Places a new container 7 units above the clip under the GUI root and loads three copies
        /// of the item's prefab into it.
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
            // The offsets step diagonally with a slowly rising z: (0,0,0.0001), (1,-1,0.0002),
            // (2,-2,0.0003).
            for (var i = 0; i < 3; i++)
            {
                var obj = GOManager.LoadFromResources("Items/" + spawnedItem);

                var sprite = GOManager.GetChildByName(obj, "Normal").GetComponent<tk2dBaseSprite>();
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
