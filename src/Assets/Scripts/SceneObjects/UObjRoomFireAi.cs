/*
 * Room fire trap with a delayed start and a timed end. Use shows the active sprite and a timer
 * sign, then calls Activate after STANDART_DELAY. Activate turns on the InProgress child, fires
 * the "room_fire" trigger and, if a RedLight child exists, starts a pulsing light. It then
 * schedules InflictDamage 10 later, which applies fire damage within radius 60 at the raycast
 * position, and Disarm 1900 later. Disarm fades the light out before swapping InProgress for Used,
 * or swaps them at once when there is no light.
 */
using Assets.Scripts.Controllers.Game.TriggerController;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.Effects;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Npc;
using Assets.Scripts.Weapons;
using Holoville.HOTween;
using UnityEngine;

namespace Assets.Scripts.SceneObjects {
    public class UObjRoomFireAi : UObjectBase {
        private GameObject particlesEmitter;
        private GameObject InProgress;
        private Vector3 defaultPosition;
        private const int WEAPON_RADIUS = 60;
        private Alpha redLightAlpha;
        public UObjRoomFireAi() { }

        public override void Init(GameObject clip) {
            base.Init(clip);
            _weapon = new Weapon(Weapon.WeaponTypeE.FireInRooms, Vector2.zero);
            _weapon.Radius = WEAPON_RADIUS;
            SearchMask = 512 | 2048 | 4096;
            // Looked up once here. Activate and Disarm call SetActive on it without a null check,
            // so the clip needs an "InProgress" child.
            InProgress = GOManager.GetChildByName(Clip, "InProgress");
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());
            
            StatusBarText = "set a fire";
        }

        public override void Use() {
            base.Use();
            Normal.SetActive(false);
            HighLight.SetActive(false);
            Active.SetActive(true);
            ShowForcedUObjTypeAnimation(UObjTypeAnimationE.UObjExplosionTimerSign.ToString());
            AddTimer(STANDART_DELAY, Activate, true);
        }
        private void Activate() {
            InProgress.SetActive(true);
            // Notifies trigger listeners under the "room_fire" key as the fire starts.
            TriggerController.Instance.ProcessTriggerListener("room_fire", string.Empty, 1);
            HideForcedUObjTypeAnimation();
            
            var redLight = GOManager.GetChildByName(InProgress, "RedLight");
            if (redLight != null) {
                redLightAlpha = new Alpha(redLight);
                // The two callbacks call each other, so after the first fade-in the light keeps
                // alternating between fading out and fading in until Disarm breaks the loop.
                redLightAlpha.OnFadeIn = () => { redLightAlpha.FadeOut(0.5, 10); };
                redLightAlpha.OnFadeOut = () => { redLightAlpha.FadeIn(1, 10, false); };
                redLightAlpha.FadeIn(1, 5, true);
            }
            
            // Disarm later calls DeleteTimers, so any timers still pending then are cleared along
            // with this one.
            AddTimer(10, InflictDamage );
            AddTimer(1900, Disarm, true);
        }
        private void InflictDamage() {
            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);
        }
        /// <summary>
        /// Disarm uses redLightAlpha when Activate has built it; a room with no RedLight child
        /// leaves it null here.
        /// </summary>
        private void Disarm() {
            // OnFadeIn is cleared first so the final fade-out cannot restart the pulse. Replacing
            // OnFadeOut makes the InProgress-to-Used swap wait until that fade finishes.
            if (redLightAlpha != null) {
                redLightAlpha.OnFadeIn = null;
                redLightAlpha.OnFadeOut = () => {
                    InProgress.SetActive(false);
                    Used.SetActive(true);
                };  
                redLightAlpha.FadeOut(0, 10);          
            } else {
                InProgress.SetActive(false);
                Used.SetActive(true);
            }

            // These run immediately, even while the light is still fading out.
            Normal.SetActive(false);
            Active.SetActive(false);
            DeleteTimers();
            HideForcedUObjTypeAnimation();
        }
        void OnDestroy() {
            Destruct();
        }
    }
}
