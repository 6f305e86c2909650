/*
 * Shark that surfaces on its own and attacks the first NPC it finds. Init records the shark's
 * resting position and schedules SwimOutSea after a random delay. SwimOutSea tweens the sprite to
 * the Active child's position and then calls Use, which shows a timer sign and starts searching
 * for any live object in range other than the player. The first hit runs Explosion: the attack
 * clip plays, timers are cleared, damage and a blood burst are applied, and the shark swims back
 * and is hidden when the attack clip ends.
 */
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.ParticlesSystem;
using Assets.Scripts.Npc;
using Assets.Scripts.Weapons;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Assets.Scripts.SceneObjects {
    public class UObjSharkAttack : UObjectBase {
        /// <summary>
        /// Integer Random.Range excludes its upper bound, so the delay is between 5000 and 9999.
        /// </summary>
        private int START;
        private const int WEAPON_RADIUS = 10;
        private Vector3 sea;
        private tk2dSpriteAnimator sharkAnim;
        private ZennerelEmitter _bloodemm;

        public UObjSharkAttack() { }

        public override void Init(GameObject clip) {
            base.Init(clip);
            _weapon = new Weapon(Weapon.WeaponTypeE.KillAndHideBody, Vector2.zero);
            _weapon.Radius = WEAPON_RADIUS;
            AddTimer(RefreshRateSearch, SearchPlayerInRange, false);
            SearchMask = 512 | 2048 | 4096;
            ActivationRadius = 10;
            StatusBarText = Core.Localization.Lang.Transl("shark attack");
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());

            // Resting local position that SwimInSea returns to.
            sea = Normal.transform.localPosition;
            sharkAnim = Normal.GetComponent<tk2dSpriteAnimator>();
            _bloodemm = GOManager.GetChildByName(Normal, "BloodEmmiter").GetComponent<ZennerelEmitter>();
            START = Random.Range(5000, 10000);
            AddTimer(START, SwimOutSea, true);
        }

        private void SwimOutSea() {
            sharkAnim.Play("Normal");
            HOTween.To(Normal.transform, 2.0f, new TweenParms()
                .Prop("localPosition", Active.transform.localPosition)
                .Ease(EaseType.EaseInOutSine)
                .OnComplete(Use)
            );
        }

        private void SwimInSea() {
            HOTween.To(Normal.transform, 2.0f, new TweenParms()
                .Prop("localPosition", sea)
                .Ease(EaseType.EaseInOutSine)
                .OnComplete(Disable)
            );
        }
        
        public override void Use() {
            base.Use();
            ShowForcedUObjTypeAnimation(UObjTypeAnimationE.UObjExplosionTimerSign.ToString());
            LaunchSearchVictimProcess();
        }

        public void LaunchSearchVictimProcess() {
            // The player's id goes into the object mask, and Explosion is registered as the
            // callback for a live object nearby.
            ObjectIdMask.Add(NpcController.GetPlayerId());
            OnLiveNearbyList.Add(Explosion);
            AddTimer(RefreshRateSearch, SearchAnyLiveInRange, false);
        }

        private void Explosion() {
            // The handler is added with +=. Only the end of the Attack clip sends the shark back
            // to sea, and after any clip ends the Normal clip plays.
            sharkAnim.AnimationCompleted += (a, b) => {
                if (sharkAnim.CurrentClip.name == "Attack") {
                    SwimInSea();
                }
                sharkAnim.Play("Normal");
            };      
            sharkAnim.Play("Attack");
            // Timers are cleared before damage, so the search stops once an attack starts.
            DeleteTimers();
            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);
            _bloodemm.PlayEmitter();
            HideForcedUObjTypeAnimation();
        }

        private void Disable() {
            Normal.SetActive(false);
        }

        /// <summary>
        /// Shows the shark again and starts another surfacing.
        /// </summary>
        private void Reload() {
            Debug.Log("Reload");
            Normal.SetActive(true);
            SwimOutSea();
        }

        void OnDestroy() {
            Destruct();
        }
    }
}
