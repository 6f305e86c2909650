/*
 * Arms a weapon of type KillAndHideBodyAfterFallAndCarriedBody and waits for the player to come in
 * range. Use adds the player to the weapon's mask, fires the weapon at the clip position and,
 * RELOAD_TIME later, Reload restores the normal sprite and reactivates the object.
 * LaunchSearchVictimProcess replaces the player search with a search for any living thing except
 * the player, and fires the weapon when one is found.
 */
#region

using Assets.Scripts.Weapons;
using Assets.Scripts.Controllers.Npc;
using UnityEngine;

#endregion

namespace Assets.Scripts.SceneObjects
{
    public class UObjKillAndHideBodyAfterFallAi : UObjectBase
    {
        public const int RELOAD_TIME = 700;

        public UObjKillAndHideBodyAfterFallAi()
        {
        }

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _weapon = new Weapon(Weapon.WeaponTypeE.KillAndHideBodyAfterFallAndCarriedBody, Vector2.zero);
            AddTimer(RefreshRateSearch, SearchPlayerInRange);
            SearchMask = 0x1a00;

            SetScoreOnKill(23, Core.Localization.Lang.Transl("kill and hide"));
            StatusBarText = Core.Localization.Lang.Transl("throw person");
        }

        public override void Use()
        {
            base.Use();
            HighLight.SetActive(false);
            _weapon.MaskId.Add(NpcController.GetPlayerId());
            InflictDamage();
            // This timer has to be added after InflictDamage, because InflictDamage calls
            // DeleteTimers and would remove it.
            AddTimer(RELOAD_TIME, Reload, true);
        }

        public void LaunchSearchVictimProcess()
        {
            Debug.Log("LaunchSearchVictimProcess");
            // Clears the player-range timer before the victim search starts, so the two searches
            // never run together.
            DeleteTimers();
            ObjectIdMask.Add(NpcController.GetPlayerId());
            OnLiveNearbyList.Add(InflictDamage);
            AddTimer(RefreshRateSearch, SearchAnyLiveInRange);
        }

        public void InflictDamage()
        {
            Debug.Log("InflictDamage"+_weapon.WeaponType);
            Used.SetActive(true);
            Normal.SetActive(false);
            // Stops the search timers, so the object cannot fire again before Reload reactivates
            // it.
            DeleteTimers();

            DamageController.PlayDamageInPosition(Clip.transform.position, _weapon);
        }

        private void Reload()
        {
            Debug.Log("Reload");
            Normal.SetActive(true);
            Used.SetActive(false);
            Reactivate();
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
