/*
 * Konga trigger that makes a group of NPCs dance in a line. Init shows the normal sprite, starts a
 * repeating player-range search and sets the status text. Use hides the sprites, collects eligible
 * NPCs, caps them at ten and launches the dance-line behaviour on that list. MoveTo builds a
 * container under the GUI, 7 units above the clip, and stacks three half-scale item sprites in it.
 */
using System.Linq;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Npc;
using UnityEngine;

namespace Assets.Scripts.SceneObjects {
    public class UObjRunRoofKongaAi : UObjectBase {
        private GameObject itemContainer;
        public UObjRunRoofKongaAi() { }

        public override void Init(GameObject clip) {
            base.Init(clip);
            Normal.SetActive(true);
            HighLight.SetActive(false);
            AddTimer(RefreshRateSearch, SearchPlayerInRange, false);
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());
            
            StatusBarText = Core.Localization.Lang.Transl("start konga");
        }

        public override void Use() {
            base.Use();
            Normal.SetActive(false);
            HighLight.SetActive(false);

            // Eligible NPCs are those that are not the player and not calling cops, static, dead
            // or special.
            var allNpcs = NpcController.GetNpcList().Where(npc => !npc.StatusData.IsPlayer && !npc.StatusData.IsCallingCops && !npc.StatusData.IsStatic && !npc.StatusData.IsDead && !npc.StatusData.IsSpecial).ToList();
            // Removal is from the front, so the last ten in list order remain. For example, 13
            // candidates lose the first three.
            if (allNpcs.Count > 10)
                while (allNpcs.Count > 10) allNpcs.RemoveAt(0);
            
            // Every remaining NPC gets the DanceLineBeh tree, with behaviour data 0.
            LaunchNewBeheviourToNpcList(BehaviourController.TreeBehE.DanceLineBeh, behaviourData: 0, victimsList: allNpcs );
            
        }

        void OnDestroy() {
            Destruct();
        }
        void MoveTo() {
            itemContainer = new GameObject();
            itemContainer.SetActive(true);
            // The container goes under the GUI container and sits 7 units above the clip in y.
            GOManager.SetParent(Assets.Scripts.Controllers.Game.GameController.Instance.GuiContainer, itemContainer, true);
            GOManager.SetPosition(itemContainer, new Vector2(Clip.transform.position.x, Clip.transform.position.y + 7), false);
            //Instantiate item
            var z = 0.0001f;
            // Each item is offset by +1 in x, -1 in y and +0.0001 in z. That gives (0,0,0.0001),
            // (1,-1,0.0002) and (2,-2,0.0003), so the sprites stack diagonally with a fixed draw
            // order.
            var dx = 0;
            var dy = 0;

            for( var n = 0; n < 3; n++ )
            {
                var go = GOManager.LoadFromResources("Items/" + spawnedItem);
                var sprite = GOManager.GetChildByName(go, "Normal").GetComponent<tk2dBaseSprite>();
                // Half scale with opaque white tint, so the sprite shows its own colours.
                sprite.scale = new Vector3(0.5f, 0.5f, 1f);
                sprite.color = new Color32(0xFF, 0xFF, 0xFF, 0xFF);

                GOManager.SetParent(itemContainer, go, true);
                GOManager.SetPosition(go, new Vector3(dx, dy, z), true);

                z += 0.0001f;
                dx += 1;
                dy -= 1;
            }
        }
    }
}
