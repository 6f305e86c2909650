/*
 * Arms a weapon of type KillAndHideBody and waits for the player to come in range; the status text
 * ends up as "throw person". Use adds the player to the weapon's mask, fires at the clip position
 * and schedules Reload after RELOAD_TIME to restore the normal sprite and reactivate.
 * LaunchSearchVictimProcess swaps the player search for a search for any living thing except the
 * player, and calls InflictDamage when one is near.
 */
#region

using Assets.Scripts.Weapons;
using Assets.Scripts.Controllers.Npc;
using UnityEngine;

#endregion

namespace Assets.Scripts.SceneObjects
{
    public class UObjKillAndHideBodyAi : UObjectBase
    {
        public const int RELOAD_TIME = 100;

        public UObjKillAndHideBodyAi()
        {
        }

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _weapon = new Weapon(Weapon.WeaponTypeE.KillAndHideBody, Vector2.zero);
            AddTimer(RefreshRateSearch, SearchPlayerInRange);
            SearchMask = 0x1a00;
            StatusBarText = Core.Localization.Lang.Transl("use"); ;

            SetScoreOnKill(23, Core.Localization.Lang.Transl("kill and hide body"));
            StatusBarText = Core.Localization.Lang.Transl("throw person");
        }

        public override void Use()
        {
            base.Use();
            HighLight.SetActive(false);
            _weapon.MaskId.Add(NpcController.GetPlayerId());
            InflictDamage();
            // Added after InflictDamage, whose DeleteTimers call would otherwise remove this
            // reload timer.
            AddTimer(RELOAD_TIME, Reload);
        }

        public void LaunchSearchVictimProcess()
        {
            // Removes the player-range timer, so only the victim search stays running.
            DeleteTimers();
            ObjectIdMask.Add(NpcController.GetPlayerId());
            OnLiveNearbyList.Add(InflictDamage);
            AddTimer(RefreshRateSearch, SearchAnyLiveInRange);
        }

        public void InflictDamage()
        {
            Used.SetActive(true);
            Normal.SetActive(false);
            // Stops the search timers before firing, so one approach triggers the weapon only
            // once.
            DeleteTimers();
            DamageController.PlayDamageInPosition(Clip.transform.position, _weapon);
            // When the shot found no victim, the sprite goes back to Normal right away, so a miss
            // leaves the object looking unused.
            if (_weapon.LastVictim == null)
            {
                Used.SetActive(false);
                Normal.SetActive(true);
            }
        }

        private void Reload()
        {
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
