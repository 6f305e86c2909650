/*
 * A tower that, when undermined, plays its Active animation. The animation event kills and hides
 * every NPC within 40 units and switches InstObj to the wharf_1-broken sprite. At the end of the
 * clip, the visible Used child appears, blocked path nodes are locked and a pathfinding rescan is
 * requested. DestroyBridgeMessage does the same damage and sprite swap without the animation, then
 * after a delay of 20 enables Used with its renderer off.
 */
using Assets.Scripts.Weapons;
using UnityEngine;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;

namespace Assets.Scripts.SceneObjects
{
    public class UObjTowerAi : UObjectBase
    {
        private tk2dSpriteAnimator _towerActiveComp;

        private const int WEAPON_RADIUS = 40;

        private tk2dSprite _instObjSprite;

        public UObjTowerAi()
        {

        }

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _instObjSprite = GOManager.GetChildByName(gameObject, "InstObj").GetComponent<tk2dSprite>();
            _towerActiveComp = GOManager.GetChildByName(gameObject, "Active").GetComponent<tk2dSpriteAnimator>();
            _weapon = new Weapon(Weapon.WeaponTypeE.KillAndHideBody, Vector2.zero);
            _weapon.Radius = WEAPON_RADIUS;
            // SingleTarget false lets one hit affect every NPC in the 40-unit radius.
            _weapon.SingleTarget = false;
            SearchMask = 6656;

            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());
            SetScoreOnKill(23, string.Empty);

            StatusBarText = Lang.Transl("Undermine tower");
        }

        public void DestroyBridgeMessage()
        {
            InflictDamage();
            // The broken frame is found by sprite name at runtime, so the collection must contain
            // wharf_1-broken.
            _instObjSprite.spriteId = _instObjSprite.GetSpriteIdByName("wharf_1-broken");
            AddTimer(20, ActivateUsed, true);
        }

        private void ActivateUsed()
        {
            TargetController.NeedRescanAstar();
            Used.SetActive(true);
            // Used becomes active but invisible, so its nodes are still locked while no wreck is
            // drawn, unlike the animated path, which turns the renderer on.
            Used.GetComponent<tk2dSprite>().GetComponent<Renderer>().enabled = false;
            LockBlockedNodes();
        }

        public override void Use()
        {
            base.Use();

            HighLight.SetActive(false);
            Active.SetActive(true);
            Normal.SetActive(false);

            // Damage and the sprite swap happen on the animation event, not at the start of Use,
            // so they line up with the shown frame.
            _towerActiveComp.AnimationEventTriggered = (a, b, c) =>
            {
                InflictDamage();
                _instObjSprite.spriteId = _instObjSprite.GetSpriteIdByName("wharf_1-broken");
            };

            // Assigned with =, so using the tower again replaces these handlers rather than adding
            // to them.
            _towerActiveComp.AnimationCompleted = (a, b) =>
            {
                Used.SetActive(true);
                Used.GetComponent<tk2dSprite>().GetComponent<Renderer>().enabled = true;
                LockBlockedNodes();
                _towerActiveComp.Stop();
                Active.SetActive(false);
                TargetController.NeedRescanAstar();
            };
        }

        private void InflictDamage()
        {
            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
