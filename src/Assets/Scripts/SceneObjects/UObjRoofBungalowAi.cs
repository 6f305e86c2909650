/*
 * Runs a bungalow trap that, once used, waits and then damages the first live object found nearby,
 * other than the player. Use swaps Normal for the Active animation, shows the explosion timer sign
 * and schedules LaunchSearchVictimProcess after STANDART_DELAY. That method replaces the player
 * search with a SearchAnyLiveInRange timer and registers InflictDamage as the nearby callback.
 * InflictDamage shows Used, deletes the timers and fires a Bookshelf weapon at the raycast
 * position.
 */
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class UObjRoofBungalowAi : UObjectBase
    {
        private const int DELAY = 400;
        private tk2dSpriteAnimator _animation;

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            // The animator's GameObject is what Use and InflictDamage toggle, so "Active" must be
            // a child holding a tk2dSpriteAnimator.
            _animation = GOManager.GetChildByName(gameObject, "Active").GetComponent<tk2dSpriteAnimator>();
            _weapon = new Weapon(Weapon.WeaponTypeE.Bookshelf);
            Normal.SetActive(true);
            AddTimer(RefreshRateSearch, SearchPlayerInRange);
            SetScoreOnKill(23, string.Empty);
            SetUObjTypeAnimation(UObjectBase.UObjTypeAnimationE.UObjTargetSign.ToString()); //animation
            StatusBarText = Lang.Transl("mar bungalow");
        }

        public override void Use()
        {
            base.Use();
            HighLight.SetActive(false);
            Normal.SetActive(false);
            _animation.gameObject.SetActive(true);
            AddTimer(STANDART_DELAY, LaunchSearchVictimProcess, true);
            ShowForcedUObjTypeAnimation(UObjectBase.UObjTypeAnimationE.UObjExplosionTimerSign.ToString()); //animation
        }

        public void LaunchSearchVictimProcess()
        {
            // Drops the player search timer from Init before the live search starts.
            DeleteTimers();
            // The player's id is added to ObjectIdMask before any live object is looked for.
            ObjectIdMask.Add(NpcController.GetPlayerId());
            OnLiveNearbyList.Add(InflictDamage);
            AddTimer(RefreshRateSearch, SearchAnyLiveInRange);
        }

        public void InflictDamage()
        {
            Used.SetActive(true);
            HighLight.SetActive(false);
            Normal.SetActive(false);
            _animation.gameObject.SetActive(false);
            // Stops the SearchAnyLiveInRange timer started in LaunchSearchVictimProcess.
            DeleteTimers();
            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);
            HideForcedUObjTypeAnimation();//animation
        }

        private void OnDestroy()
        {
            // Cleared before Destruct so the field no longer holds the animator.
            _animation = null;
            Destruct();
        }
    }
}
