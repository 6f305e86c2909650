/*
 * A one-shot trap. It first searches for the player in range; on Use it shows Active and a timer
 * sign and arms after a delay. Once armed, it adds the player to ObjectIdMask and searches for any
 * live NPC within its activation radius, then kills and hides NPCs within 15 units. After a kill
 * it shows Used, clears its timers and hides the timer sign, and it stays spent.
 */
using Assets.Scripts.Weapons;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Controllers.Npc;

namespace Assets.Scripts.SceneObjects
{
    public class UObjTrapAi : UObjectBase
    {
        private const int DELAY = 2;

        /// <summary>
        /// The weapon reaches 15 units, more than the activation radius of 12, so a hit can also
        /// catch NPCs just outside the trigger range.
        /// </summary>
        private const int WEAPON_RADIUS = 15;

        public UObjTrapAi()
        {

        }

        public override void Init(UnityEngine.GameObject clip)
        {
            // overriding
            base.Init(clip);

            _weapon = new Weapon(Weapon.WeaponTypeE.KillAndHideBody, UnityEngine.Vector2.zero);
            _weapon.Radius = WEAPON_RADIUS;
            ActivationRadius = 12f;

            // This player search lets the player find and use the trap, and it is removed when the
            // trap arms.
            AddTimer(RefreshRateSearch, SearchPlayerInRange);

            SearchMask = 6656;
            SetScoreOnKill(23, string.Empty);

            Normal.SetActive(true);
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());
            StatusBarText = Lang.Transl("Use");
        }

        public override void Use()
        {
            base.Use();

            HighLight.SetActive(false);
            Normal.SetActive(false);
            Active.SetActive(true);
            Used.SetActive(false);

            // Arms after DELAY ticks.
            AddTimer(DELAY, LaunchSearchVictimProcess, true);

            ShowForcedUObjTypeAnimation(UObjTypeAnimationE.UObjTimerSign.ToString());
        }

        private void LaunchSearchVictimProcess()
        {
            // Deleting the timers ends the player search from Init before the victim search
            // starts.
            DeleteTimers();

            // Adding the player to ObjectIdMask keeps the player from setting off the armed trap.
            ObjectIdMask.Add(NpcController.GetPlayerId());
            OnLiveNearbyList.Add(Activation);
            AddTimer(RefreshRateSearch, SearchAnyLiveInRange);
        }

        public void Activation()
        {
            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);
            // A miss leaves the search timer running, so the trap stays armed for the next NPC.
            if (_weapon.LastVictim != null)
            {
                Used.SetActive(true);
                HighLight.SetActive(false);
                Normal.SetActive(false);
                Active.SetActive(false);
                DeleteTimers();
                HideForcedUObjTypeAnimation();
            }
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
