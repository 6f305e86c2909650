/*
 * Roof fan trap that kills a victim thrown on it and then hides the body. Use hides the highlight,
 * adds the player's id to the weapon's mask and calls InflictDamage. InflictDamage switches to the
 * used sprite and runs the between-player-and-trap check. If the check fails, the trap resets. If
 * it passes, pending timers are cleared and LaunchAnimation is scheduled to hide the last victim's
 * body.
 */
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Weapons;
using Holoville.HOTween;
using UnityEngine;
namespace Assets.Scripts.SceneObjects {
    public class UObjRoofFanAi : UObjectBase {
        public const int RELOAD_TIME = 100;
        public UObjRoofFanAi() { }
        public override void Init(GameObject clip) {
            base.Init(clip);
            _weapon = new Weapon(Weapon.WeaponTypeE.KillAndHideBodyAfterFallAndCarriedBody, Vector2.zero);
            _weapon.Radius = 25;
            // Combines bits 9, 11 and 12 (512, 2048, 4096) into the layer mask used by the base
            // class search.
            SearchMask = 512 | 2048 | 4096;
            StatusBarText = Lang.Transl("throw person on fan");
            SetScoreOnKill(23, Lang.Transl("person is sliced"));
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());
        }
        public override void Use() {
            base.Use();
            HighLight.SetActive(false);
            // The id is added on every Use, before the check, so that the check applies it.
            _weapon.MaskId.Add(NpcController.GetPlayerId());
            InflictDamage();
        }
        public void InflictDamage() {
            Used.SetActive(true);
            Normal.SetActive(false);
            var res = CheckVictimBetweenPlayerAndTrapAndInflictDamage();
            if (!res) {
                Reset();
                return;
            }
            // Clearing timers first leaves LaunchAnimation as the only pending timer.
            DeleteTimers();
            AddTimer(20, LaunchAnimation, true);
            if (_weapon.LastVictim == null) {
                Reset();
                NpcController.GetPlayer().GetDialogController().ShowDialogTextAndRemoveOnTimer(Lang.Transl("I need a victim"), 50);
            }
        }
        void Reload() {
            Normal.SetActive(true);
            Used.SetActive(false);
            Reload();
        }
        void OnDestroy() {
            Destruct();
        }
        /// <summary>
        /// Hides the body only when a victim was recorded. Either way, the trap is left showing its
        /// Used sprite.
        /// </summary>
        void LaunchAnimation() {
            if (_weapon.LastVictim != null) {
                _weapon.LastVictim.BaseAiComp.HideBody();
            }
            Normal.SetActive(false);
            Used.SetActive(true);
        }
    }
}
