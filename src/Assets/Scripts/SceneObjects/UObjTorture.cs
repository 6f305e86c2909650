/*
 * A single-use torture device. Using it shows Active and excludes the player from the weapon. If a
 * victim is in range, it deals one single-target hit within 5 units and marks the killed NPC as a
 * special death. After the hit it shows Used, clears its timers and requests a pathfinding rescan;
 * without a victim, Active just stays on.
 */
using Assets.Scripts.Weapons;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Controllers.Npc;

namespace Assets.Scripts.SceneObjects
{
    public class UObjTorture : UObjectBase
    {
        public UObjTorture()
        {
        }

        public override void Init(UnityEngine.GameObject clip)
        {
            // overriding
            base.Init(clip);

            _weapon = new Weapon(Weapon.WeaponTypeE.InflictDamage, UnityEngine.Vector2.zero);
            _weapon.Radius = 5;
            // Single-target mode limits each hit to one NPC even if several stand within the
            // 5-unit radius.
            _weapon.SingleTarget = true;

            SearchMask = 6656;

            SetScoreOnKill(23, Lang.Transl("tortured"));
            SetUObjTypeAnimation(UObjectBase.UObjTypeAnimationE.UObjTargetSign.ToString());

            StatusBarText = Lang.Transl("start torture");
        }

        public override void Use()
        {
            base.Use();

            HighLight.SetActive(false);
            Active.SetActive(true);

            // The player is excluded before the victim check, so the player never counts as the
            // victim.
            _weapon.MaskId.Add(NpcController.GetPlayerId());

            if (!IsAvailableVictim())
                return;

            // The kill handler is registered before the hit, so a kill caused by this hit is
            // flagged as a special death.
            _weapon.OnKillList.Add(SetSpecialDead);
            InflictDamage();
        }

        public void InflictDamage()
        {
            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);

            Used.SetActive(true);
            Normal.SetActive(false);
            Active.SetActive(false);

            DeleteTimers();
            TargetController.NeedRescanAstar();
        }

        private void OnDestroy()
        {
            Destruct();
        }

        private void SetSpecialDead()
        {
            // A hit that kills no one leaves LastVictim null, and nothing is marked.
            if (_weapon.LastVictim != null)
            {
                UnityEngine.Debug.Log("_weapon.LastVictim" + _weapon.LastVictim.StatusData.IsSpecialDead);
                _weapon.LastVictim.StatusData.IsSpecialDead = true;
            }
        }
    }
}
