/*
 * A trap that starts armed. Init shows Active, starts searching for any live NPC, shows a timer
 * sign and then calls Deactivate. When an NPC is nearby, Activation kills and hides NPCs within 15
 * units. If someone died, the trap shows Used, clears its timers, reactivates and adds a per-frame
 * player search. Use removes that search and rearms the trap after a delay of 50.
 */
using Assets.Scripts.Weapons;
using UnityEngine;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.Localization;

namespace Assets.Scripts.SceneObjects
{
    public class UObjTrapActiveAi : UObjectBase
    {
        /// <summary>
        /// Delay between Use and the new victim search.
        /// </summary>
        private const int DELAY = 50;

        private const int WEAPON_RADIUS = 15;

        public UObjTrapActiveAi()
        {

        }

        public override void Init(GameObject clip)
        {
            // overriding
            base.Init(clip);

            _weapon = new Weapon(Weapon.WeaponTypeE.KillAndHideBody, Vector2.zero);
            _weapon.Radius = WEAPON_RADIUS;

            // NPCs are detected within 12 units, while the weapon reaches 15, so a hit can also
            // catch NPCs just outside the trigger range.
            ActivationRadius = 12f;

            SearchMask = 6656;
            SetScoreOnKill(23, string.Empty);

            Active.SetActive(true);
            Normal.SetActive(false);
            Used.SetActive(false);

            StatusBarText = Lang.Transl("Use");

            LaunchSearchVictimProcess();
            ShowForcedUObjTypeAnimation(UObjTypeAnimationE.UObjTimerSign.ToString());

            Deactivate();
        }

        public override void Use()
        {
            base.Use();

            // Removes the per-frame player search added by Activation, so a rearmed trap looks
            // only for victims.
            FrameCreator.RemoveNormal(SearchPlayerInRange);
            HighLight.SetActive(false);
            Active.SetActive(true);
            Normal.SetActive(false);
            Used.SetActive(false);

            AddTimer(DELAY, LaunchSearchVictimProcess, true);
            ShowForcedUObjTypeAnimation(UObjTypeAnimationE.UObjTimerSign.ToString());
        }

        private void LaunchSearchVictimProcess()
        {
            OnLiveNearbyList.Add(Activation);
            AddTimer(RefreshRateSearch, SearchAnyLiveInRange);
        }

        public void Activation()
        {
            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);
            // When no one dies, the trap stays armed and the search continues.
            if (_weapon.LastVictim != null)
            {
                Used.SetActive(true);
                Normal.SetActive(false);
                Active.SetActive(false);

                // Timers are deleted before Reactivate, which stops the victim search while the
                // trap is spent.
                DeleteTimers();

                HideForcedUObjTypeAnimation();

                Reactivate();

                SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());
                // The per-frame player search lets the player reach the spent trap and rearm it
                // with Use.
                FrameCreator.AddNormal(SearchPlayerInRange);
            }
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
