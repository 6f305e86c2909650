/*
 * Runs a poisoned food trap that, once used, poisons NPCs within WEAPON_RADIUS until DAMAGE_TIME
 * and then stays spent. Init starts the player search timer. Use switches to the Used sprite and
 * shows the timer sign. After 10, WaitBeforeInflictDamage shows Active and adds an InflictDamage
 * timer at DELAY_BETWEEN_DAMAGE and a Disarm timer at DAMAGE_TIME. Disarm deletes every timer,
 * hides Active and the sign, and leaves only Used visible.
 */
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Npc;
using Assets.Scripts.Weapons;
using Holoville.HOTween;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class UObjPoisonedFoodAi : UObjectBase
    {
        private const int WAIT_TIME = 200;
        private const int DAMAGE_TIME = 4000;
        private const int DELAY_BETWEEN_DAMAGE = 300;
        private const int WEAPON_RADIUS = 40;

        private tk2dSpriteAnimator _animation;

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _weapon = new Weapon(Weapon.WeaponTypeE.GasExplosion);
            _weapon.Radius = WEAPON_RADIUS;
            AddTimer(RefreshRateSearch, SearchPlayerInRange);
            SearchMask = 512 + 2048 + 4096; //512 - npc
            SetScoreOnKill(23, Lang.Transl("poisoned"));
            StatusBarText = Lang.Transl("Poison food");
            SetUObjTypeAnimation(UObjectBase.UObjTypeAnimationE.UObjTargetSign.ToString()); //animation
        }

        public override void Use()
        {
            base.Use();
            HighLight.SetActive(false);
            Normal.SetActive(false);
            Used.SetActive(true);
            ShowForcedUObjTypeAnimation(UObjectBase.UObjTypeAnimationE.UObjTimerSign.ToString()); //animation
            AddTimer(10, WaitBeforeInflictDamage, true);
        }

        private void WaitBeforeInflictDamage()
        {
            Used.SetActive(false);
            Active.SetActive(true);
            // Disarm's DeleteTimers removes this timer together with the rest.
            AddTimer(DELAY_BETWEEN_DAMAGE, InflictDamage);
            AddTimer(DAMAGE_TIME, Disarm, true);
        }

        public void InflictDamage()
        {
            // Uses WEAPON_RADIUS (40) for the effect, the same value given to _weapon.Radius in
            // Init.
            AddEffectToNpcList(StatusEffectData.EffectTidE.Poisoned, WEAPON_RADIUS, 0, NpcStatusDataController.StatusE.CanBePoisioned);
        }

        private void Disarm()
        {
            // Also drops the player search timer started in Init, so the trap stops reacting.
            DeleteTimers();
            Used.SetActive(true);
            HighLight.SetActive(false);
            Normal.SetActive(false);
            Active.SetActive(false);
            HideForcedUObjTypeAnimation(); //animation
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
