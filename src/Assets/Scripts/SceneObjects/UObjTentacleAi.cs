/*
 * A locked trap driven from Activate. It plays its Normal animation, and each animation event
 * damages NPCs within 50 units and adds the kills to the Eye object's victumCount. When the clip
 * ends, the animation resets, and after a delay the first registered Eye object gets EventCustom.
 * Both the tally and the callback take FirstOrDefault from the Eye list and use it at once, so an
 * Eye object must be registered.
 */
using System.Linq;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Core.ParticlesSystem;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Npc;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class UObjTentacleAi : UObjectBase
    {
        private tk2dSpriteAnimator animationNormal;

        private const int DELAY = 30;
        private const int WEAPON_RADIUS = 50;

        private Weapon weapon;

        public UObjTentacleAi()
        {

        }

        public override void Init(GameObject clip)
        {
            // overriding
            base.Init(clip);

            // textures
            animationNormal = GOManager.GetChildByName(gameObject, "Normal").GetComponent<tk2dSpriteAnimator>();

            // init
            weapon = new Weapon(Weapon.WeaponTypeE.KillingHorse, Vector2.zero);
            // Widens the weapon's reach to WEAPON_RADIUS, which is 50.
            weapon.Radius = WEAPON_RADIUS;

            // end init

            SearchMask = 6656;

            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());
            SetScoreOnKill(23, string.Empty);

            StatusBarText = Lang.Transl("Use");

            // Starts locked; its behaviour runs from Activate rather than from a player's Use.
            SetLocked(true);
        }

        public override void Activate()
        {
            animationNormal.Play();
            // Damage and tally run on every animation event, so a clip with several events strikes
            // and counts several times.
            animationNormal.AnimationEventTriggered = (a, b, c) =>
            {
                InflictDamage();
                CheckKilledCount();
            };
            animationNormal.AnimationCompleted = (a, b) =>
            {
                animationNormal.StopAndResetFrame();
                // StopAndResetFrame returns the animation to its first frame, so a later Activate
                // replays it from the start before the Eye is notified.
                AddTimer(20, () => UObjectsController.GetUObjFromListByType(ObjectAiTypeE.Eye).FirstOrDefault().EventCustom(), true);
            };
        }

        private void InflictDamage()
        {
            DamageController.PlayDamageInPosition(GetRaycastPosition(), weapon);
        }

        private void CheckKilledCount()
        {
            // Moves this weapon's kill count into the Eye and zeroes it, so each event adds only
            // its own kills. For example, 2 kills then 1 kill add 2 and then 1, not 2 and then 3.
            if (weapon.VictimsCount > 0)
                UObjectsController.GetUObjFromListByType(ObjectAiTypeE.Eye).FirstOrDefault().gameObject
                    .GetComponent<UObjEyeAi>().victumCount += weapon.VictimsCount;
            weapon.VictimsCount = 0;
        }

        private void OnDestroy()
        {
            Destruct();
            // The weapon is released after the base cleanup.
            weapon.Destruct();
        }
    }
}
