/*
 * Door that starts locked through SetLocked(true) and, once used, swaps Normal for Used and
 * removes its Collider child: at once when there is no InProgress animator, otherwise when that
 * animation completes. Init registers the base player-in-range search and a damage weapon but sets
 * no status bar text.
 */
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class UObjDoorWithColiderLockedAi : UObjectBase
    {
        private bool waitForVictim;
        private tk2dSpriteAnimator InProgressAnimation;
        private GameObject collider;
        public override void Init(GameObject clip)
        {
            base.Init(clip);
            SetLocked(true);
            IsDoor = true;

            _weapon = new Weapon(Weapon.WeaponTypeE.InflictDamage, Vector2.zero);

            AddTimer(RefreshRateSearch, SearchPlayerInRange, false);

            SearchMask = 0x1A00;

            InProgressAnimation = GOManager.GetChildByName(Clip, "InProgress").GetComponent<tk2dSpriteAnimator>();
            if (InProgressAnimation != null)
            {
                InProgressAnimation.gameObject.SetActive(false);
            }

            collider = GOManager.GetChildByName(Clip, "Collider");

            Normal.SetActive(true);


        }

        public override void Use()
        {
            base.Use();
            HighLight.SetActive(false);
            Normal.SetActive(false);
            Used.SetActive(true);
            // With no animator the passage opens in the same call.
            if (InProgressAnimation == null)
            {
                collider.SetActive(false);
            }
            else
            {
                InProgressAnimation.gameObject.SetActive(true);
                // The callback only disables the collider and hides the animation; it requests no
                // pathfinding rescan.
                InProgressAnimation.AnimationCompleted = (a, b) =>
                {
                    collider.SetActive(false);
                    InProgressAnimation.gameObject.SetActive(false);
                };
            }
        }

        void OnDestroy()
        {
            Destruct();
            InProgressAnimation = null;
            Star = null;
            // The collider is destroyed explicitly, after the base Destruct call.
            GOManager.Destroy(collider);
        }
    }
}
