/*
 * Gun trap that fires once when used. Init sets up a radius-25 damage weapon and a repeating
 * player-range search. Use shows the active sprite and calls InflictDamage straight away.
 * InflictDamage switches to the used sprite, clears timers and applies damage at the raycast
 * position.
 */
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Weapons;

namespace Assets.Scripts.SceneObjects {
    public class UObjShotgun : UObjectBase {
        public UObjShotgun() { }

        public override void Init(UnityEngine.GameObject clip) {
            base.Init(clip);
            _weapon = new Weapon(Weapon.WeaponTypeE.InflictDamage, UnityEngine.Vector2.zero);
            _weapon.Radius = 25;
            AddTimer(RefreshRateSearch, SearchPlayerInRange, false);
            SearchMask = 512 | 2048 | 4096;
            SetScoreOnKill(23, Core.Localization.Lang.Transl("gun fire"));
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());
            
            StatusBarText = Core.Localization.Lang.Transl("Fire gun");
        }

        public override void Use(){
            base.Use();
            HighLight.SetActive(false);
            Active.SetActive(true);
            InflictDamage();
        }

        public void InflictDamage() {
            Used.SetActive(true);
            Normal.SetActive(false);
            Active.SetActive(false);
            // This clears the timers, including the range search added in Init.
            DeleteTimers();
            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);
        }
        void OnDestroy() {
            Destruct();
        }
    }
}
