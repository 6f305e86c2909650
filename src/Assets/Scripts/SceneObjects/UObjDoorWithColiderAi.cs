/*
 * Door that opens once when used: Use swaps Normal for Used and removes the blocking Collider
 * child, either at once or when the InProgress animation finishes. In the animation case it then
 * asks TargetController for a pathfinding rescan. Init also registers the base player-in-range
 * search and a damage weapon.
 */
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class UObjDoorWithColiderAi : UObjectBase
    {
        private bool waitForVictim;
        private tk2dSpriteAnimator InProgressAnimation;
        private GameObject collider;

        public override void Init(GameObject clip)
        {
            base.Init(clip);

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

            StatusBarText = Core.Localization.Lang.Transl("Open");

        }

        public override void Use()
        {
            base.Use();
            HighLight.SetActive(false);
            Normal.SetActive(false);
            Used.SetActive(true);
            // Without an InProgress animator the collider is disabled immediately, and no rescan
            // is requested.
            if (InProgressAnimation == null)
            {
                collider.SetActive(false);
            }
            else
            {
                InProgressAnimation.gameObject.SetActive(true);
                // The rescan is requested only after the collider is deactivated, so the rebuilt
                // path graph sees the opening.
                InProgressAnimation.AnimationCompleted = (a, b) =>
                {
                    collider.SetActive(false);
                    InProgressAnimation.gameObject.SetActive(false);
                    TargetController.NeedRescanAstar();
                };
            }
        }

        void OnDestroy()
        {
            Destruct();
            InProgressAnimation = null;
            Star = null;
            // The collider is destroyed explicitly after base teardown.
            GOManager.Destroy(collider);
        }
    }
}
