/*
 * Runs a rope trap that damages a victim at the raycast position as soon as it is used. Init
 * starts the player search timer. Use switches to Active and calls InflictDamage, which shows
 * Used, deletes the timers and fires the weapon. If no victim was recorded, it resets the object
 * and shows the player a line of dialog.
 */
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class UObjRoofBreakRopeAi : UObjectBase
    {
        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _weapon = new Weapon(Weapon.WeaponTypeE.InflictDamageAccidentReportedCovered);
            AddTimer(RefreshRateSearch, SearchPlayerInRange);
            SearchMask = 512 + 2048 + 4096; //512 - npcLayer
            SetScoreOnKill(23, Lang.Transl("free fall"));
            SetUObjTypeAnimation(UObjectBase.UObjTypeAnimationE.UObjTargetSign.ToString()); //animation
            StatusBarText = Lang.Transl("cut the rope");
        }

        public override void Use()
        {
            base.Use();
            HighLight.SetActive(false);
            // Active is switched on here, but InflictDamage, called next, switches it off again
            // within the same Use.
            Active.SetActive(true);
            InflictDamage();
        }

        public void InflictDamage()
        {
            Used.SetActive(true);
            Normal.SetActive(false);
            Active.SetActive(false);
            // Stops the player search timer started in Init.
            DeleteTimers();
            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);

            // With no victim, Reset makes the rope usable again and the player is told why.
            if (_weapon.LastVictim == null)
            {
                Reset();
                NpcController.GetPlayer().GetDialogController().ShowDialogTextAndRemoveOnTimer(Lang.Transl("I need a victim"), 50);
            }
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
