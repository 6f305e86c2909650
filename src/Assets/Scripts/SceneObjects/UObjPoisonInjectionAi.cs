/*
 * Poisons NPCs without player input. Init sets a Knife weapon and schedules Use after a timer of
 * 10. Use then applies the Poisoned effect to NPCs that have the CanBePoisioned status.
 */
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Npc;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class UObjPoisonInjectionAi : UObjectBase
    {
        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _weapon = new Weapon(Weapon.WeaponTypeE.Knife);
            SetScoreOnKill(23, Lang.Transl("poisoned"));
            StatusBarText = Lang.Transl("use");
            AddTimer(10, Use, true);
        }

        public override void Use()
        {
            base.Use();
            // 20 sits in the slot where UObjPoisonedFoodAi passes its weapon radius; the third
            // argument here is 1, where that class passes 0.
            AddEffectToNpcList(StatusEffectData.EffectTidE.Poisoned, 20, 1, NpcStatusDataController.StatusE.CanBePoisioned);
        }

        public void InflictDamage()
        {

        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
