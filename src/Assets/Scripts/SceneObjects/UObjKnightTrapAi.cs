/*
 * Plays a knight animation that strikes at the object's raycast position with a KillingHorse
 * weapon. Use shows the active sprite and, if a victim is available, plays the animation. An
 * animation event calls InflictDamage, and when the animation ends the object either resets at
 * once or, after KILLS victims, resets after DELAY.
 */
#region

using Assets.Scripts.Core;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Weapons;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Controllers.Npc;
using UnityEngine;
using Random = UnityEngine.Random;

#endregion

namespace Assets.Scripts.SceneObjects
{
    public class UObjKnightTrapAi : UObjectBase
    {
        private tk2dSpriteAnimator _knightActiveComp;
        private const int DELAY = 10000;
        private const int KILLS=3;
        /// <summary>
        /// Victim count seen at the previous strike; InflictDamage compares against it to tell
        /// whether the strike killed anyone.
        /// </summary>
        private int _currentVictimsCount;

        public UObjKnightTrapAi()
        {
        }

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _knightActiveComp = GOManager.GetChildByName(gameObject, "Active").GetComponent<tk2dSpriteAnimator>();
            _weapon = new Weapon(Weapon.WeaponTypeE.KillingHorse, Vector2.zero);
            SearchMask = 0x1a00;

            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());
            SetScoreOnKill(23, string.Empty);
            StatusBarText = Lang.Transl("activate");
        }

        public override void Use()
        {
            base.Use();
            HighLight.SetActive(false);
            Active.SetActive(true);
            Normal.SetActive(false);
            if (!IsAvailableVictim()) return;
            _knightActiveComp.Play();
            // These handlers are assigned rather than added, so repeated Use calls replace them
            // instead of stacking.
            _knightActiveComp.AnimationEventTriggered = (a, b, c) => InflictDamage();
            _knightActiveComp.AnimationCompleted = (a, b) =>
            {
            Active.SetActive(false);
            Normal.SetActive(true);
                _knightActiveComp.StopAndResetFrame();
                // Example: on the third kill VictimsCount reaches 3, both counters return to 0 and
                // Reset waits 10000 units; with fewer kills it resets at once.
                if (_weapon.VictimsCount>=KILLS)
                {
                    _weapon.VictimsCount = 0;
                    _currentVictimsCount = 0;
                    AddTimer(DELAY, () =>
                    {
                        Reset();
                    },true);
                }
                else
                {
                    Reset();
                }
                
            };
        }

        private void InflictDamage()
        {
            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);
            if (_weapon.VictimsCount == _currentVictimsCount)
            {
                NpcController.GetPlayer().GetDialogController().ShowDialogTextAndRemoveOnTimer(Lang.Transl("I need a victim"), 50);
            }
            _currentVictimsCount = _weapon.VictimsCount;
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
