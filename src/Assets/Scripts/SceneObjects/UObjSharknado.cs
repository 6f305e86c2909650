/*
 * Shark that drops from the sky and bites whatever comes near for a limited time. Init mirrors the
 * clip half the time and schedules FallFromSky. The fall grows the sprite from 0.3 scale while
 * moving it onto the Active child's position, then calls Use. Use shows a timer sign, starts a
 * search for any live object in range other than the player, with Attack as the callback, and
 * schedules Disarm 600 later. Disarm clears the timers, so no further attacks happen, and plays
 * the Dead clip.
 */
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.ParticlesSystem;
using Assets.Scripts.Npc;
using Assets.Scripts.Weapons;
using Holoville.HOTween;
using UnityEngine;

namespace Assets.Scripts.SceneObjects {
    public class UObjSharknado : UObjectBase {
        private const int DELAY = 200;
        private const int START = 5000;
        private tk2dSpriteAnimator sharkAnim;
        private GameObject blood;
        private ZennerelEmitter _bloodemm;

        public UObjSharknado() { }

        public override void Init(GameObject clip) {
            base.Init(clip);
            _weapon = new Weapon(Weapon.WeaponTypeE.KillAndHideBody, Vector2.zero);
            SearchMask = 512 | 2048 | 4096;
            ActivationRadius = 15;
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());
            sharkAnim = Normal.GetComponent<tk2dSpriteAnimator>();
            blood = GOManager.GetChildByName(clip, "Blood");
            _bloodemm = GOManager.GetChildByName(Normal, "BloodEmmiter").GetComponent<ZennerelEmitter>();
            // Range(0, 10) yields 0 to 9, so values 5 to 9 (five of ten) rotate the clip 180°
            // around y.
            if (Random.Range(0, 10) > 4) {
                Clip.transform.eulerAngles = new Vector3(0, 180, 0);
            }
            AddTimer(1, FallFromSky, true);
        }

        private void FallFromSky() {
            sharkAnim.Play("Normal");
            // From animates from 0.3 scale back to the current scale, running alongside the
            // position tween below.
            HOTween.From(Normal.transform, 1.0f, new TweenParms()
                .Prop("localScale", new Vector3(0.3f, 0.3f, 1.0f))
                .Ease(EaseType.EaseOutQuad)
            );
            // When the position tween completes, Use is called and the search starts.
            HOTween.To(Normal.transform, 1.0f, new TweenParms()
                .Prop("localPosition", Active.transform.localPosition)
                .Ease(EaseType.EaseInQuad)
                .OnComplete(Use)
            );
        }

        public override void Use() {
            base.Use();
            ShowForcedUObjTypeAnimation(UObjTypeAnimationE.UObjTimerSign.ToString());
            LaunchSearchVictimProcess();
            AddTimer(600, Disarm, true);
        }

        public void LaunchSearchVictimProcess() {
            ObjectIdMask.Add(NpcController.GetPlayerId());
            OnLiveNearbyList.Add(Attack);
            AddTimer(RefreshRateSearch, SearchAnyLiveInRange, false);
        }

        private void Attack() {
            // Assigned with =, so repeated attacks replace the handler instead of stacking. After
            // each Attack clip, the shark returns to Normal.
            sharkAnim.AnimationCompleted = (a, b) => {
                if (sharkAnim.CurrentClip.name == "Attack") {
                    sharkAnim.Play("Normal");
                }
            };
            sharkAnim.Play("Attack");
            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);
            // Blood shows only when the weapon reports at least one victim. The Blood child is
            // optional, but the emitter must exist.
            if (_weapon.VictimsCount > 0) {
                if (blood != null) {
                    blood.SetActive(true);
                }
                _bloodemm.PlayEmitter();
            }
        }
        
        /// <summary>
        /// Timers are not cleared in Attack, so attacks can repeat until this runs.
        /// </summary>
        private void Disarm() {
            DeleteTimers();
            sharkAnim.Play("Dead");
            HideForcedUObjTypeAnimation();
        }

        /// <summary>
        /// Shows the shark sprite again.
        /// </summary>
        private void Reload() {
            Normal.SetActive(true);
        }

        void OnDestroy() {
            Destruct();
        }
    }
}
