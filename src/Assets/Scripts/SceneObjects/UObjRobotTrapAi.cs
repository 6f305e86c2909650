/*
 * Runs a robot trap that, once used, damages anything near its raycast position while driving
 * downward out of view. Use swaps Normal for Active and starts two timers: Driving after
 * DELAY_DRIVING and InflictDamage at REFRESH_DAMAGE. The drive tween updates the Z depth on every
 * step. When the tween completes, it deletes the timers, which ends the damage, and hides Active.
 */
using Holoville.HOTween;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Core.ParticlesSystem;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class UObjRobotTrapAi : UObjectBase
    {
        private tk2dSpriteAnimator _animActive;

        private const int WEAPON_RADIUS = 15;
        private const int DELAY_DRIVING = 100;
        private const int REFRESH_DAMAGE = 5;

        private ZennerelEmitter _lightsEmmiter;

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _animActive = GOManager.GetChildByName(gameObject, "Active").GetComponent<tk2dSpriteAnimator>();
            _weapon = new Weapon(Weapon.WeaponTypeE.InflictDamage);
            _weapon.Radius = WEAPON_RADIUS;
            ActivationRadius = WEAPON_RADIUS;
            SetScoreOnKill(23, string.Empty);
            Normal.SetActive(true);
            SetUObjTypeAnimation(UObjectBase.UObjTypeAnimationE.UObjTargetSign.ToString()); //animation
            StatusBarText = Lang.Transl("use");
        }

        public override void Use()
        {
            base.Use();
            Active.SetActive(true);
            Normal.SetActive(false);
            AddTimer(DELAY_DRIVING, Driving, true);
            // The damage timer starts immediately, so damage is dealt during the wait before the
            // drive as well.
            AddTimer(REFRESH_DAMAGE, InflictDamage);
        }

        void Driving()
        {
            // Relative move of -500 on y over 5 seconds with cubic acceleration; for example, y
            // 300 ends at y -200.
            HOTween.To(transform, 5f, new TweenParms().Prop("localPosition", new Vector3(0, -500, 0), true)
                .Ease(EaseType.EaseInCubic)
                .OnComplete(delegate()
                {
                    // Removes the InflictDamage timer, so damage stops when the drive ends.
                    DeleteTimers();
                    Active.SetActive(false);
                })
                .OnUpdate(delegate()
                {
                    // Recomputed on each tween update so that the Z depth follows the changing
                    // position.
                    GOManager.SetZ(Clip, GOManager.FixZIndex(this.gameObject.transform));
                }));
        }

        public void InflictDamage()
        {
            // Runs on every damage tick before the damage call.
            _weapon.MaskId.Add(NpcController.GetPlayerId());
            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
