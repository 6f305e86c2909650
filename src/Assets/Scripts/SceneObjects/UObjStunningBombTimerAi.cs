/*
 * Runs a stunning bomb that arms itself as soon as it is initialised. Init builds a GroupStunning
 * weapon, finds the "Active" animator and the optional particle emitter, then calls Use. Use hides
 * the idle visuals, shows the active animation and the forced explosion-timer sign, and schedules
 * InflictDamage after STANDART_DELAY. InflictDamage switches to the Used visual, drops the
 * object's timers, applies the weapon at the raycast position through DamageController, hides the
 * sign and plays the particles.
 */
using Assets.Scripts.Core.ParticlesSystem;
using UnityEngine;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Weapons;

namespace Assets.Scripts.SceneObjects
{
    public class UObjStunningBombTimerAi : UObjectBase
    {
        private const int DELAY = 600;

        private tk2dSpriteAnimator _animation;
        private GameObject ParticlesEmitterContainer;
        private ZennerelEmitter zennerelEmiter;

        public UObjStunningBombTimerAi()
        {
        }

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _animation = GOManager.GetChildByName(gameObject, "Active").GetComponent<tk2dSpriteAnimator>();
            _weapon = new Weapon(Weapon.WeaponTypeE.GroupStunning, new Vector2());
            Normal.SetActive(true);
            SetScoreOnKill(23);
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());
            // The emitter is looked up before Use because the countdown Use starts ends in
            // InflictDamage, which plays it.
            LoadParticlesEmiter();
            Use();
        }

        public override void Use()
        {
            base.Use();
            HighLight.SetActive(false);
            Normal.SetActive(false);
            _animation.gameObject.SetActive(true);
            AddTimer(STANDART_DELAY, InflictDamage, true);
            ShowForcedUObjTypeAnimation(UObjTypeAnimationE.UObjExplosionTimerSign.ToString());
        }

        public void InflictDamage()
        {
            Used.SetActive(true);
            HighLight.SetActive(false);
            Normal.SetActive(false);
            _animation.gameObject.SetActive(false);
            // Timers are cleared before the damage is dealt, so no further scheduled call reaches
            // this object after it has gone off.
            DeleteTimers();
            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);
            HideForcedUObjTypeAnimation();
            PlayParticleEmiter();
        }

        private void OnDestroy()
        {
            _animation = null;
            Destruct();
        }

        private void LoadParticlesEmiter()
        {
            // The emitter is optional: without a "ParticlesEmitterContainer" child, zennerelEmiter
            // stays null and PlayParticleEmiter does nothing.
            ParticlesEmitterContainer = GOManager.GetChildByName(Clip, "ParticlesEmitterContainer");
            if (ParticlesEmitterContainer != null)
            {
                zennerelEmiter = GOManager.GetChildByName(ParticlesEmitterContainer, "ParticlesEmitter").GetComponent<ZennerelEmitter>();
            }
        }

        private void PlayParticleEmiter()
        {
            if (zennerelEmiter != null)
            {
                zennerelEmiter.PlayEmitter();
            }
        }
    }
}
