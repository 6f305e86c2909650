/*
 * A mutable record of how an attack behaves and what it has done: the constructor derives
 * DamageType from the weapon type, and DamageController reads reach, radius, mask and callbacks
 * while writing the victim counters and LastVictim back.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Npc;
using Assets.Scripts.Controllers.Npc;
using UnityEngine;

namespace Assets.Scripts.Weapons
{
    public class Weapon
    {
        /// <summary>
        /// Selects the AddDamageToNpc branch: Damage kills, Stun stuns, Smoke blinds or hides, No
        /// only runs callbacks, Effects adds a JoyEvent effect.
        /// </summary>
        public enum DamageTypeE
        {
            No,
            Stun,
            Damage,
            Smoke,
            Effects
        }

        /// <summary>
        /// Only Melee makes PlayDamageInPosition sweep for victims; both kinds spawn InstList
        /// objects.
        /// </summary>
        public enum ReachTypeE
        {
            Melee
            ,AreaSplash
        }

        /// <summary>
        /// CreatePrefabInstance builds objects for the last two only; Classic is logged and
        /// skipped.
        /// </summary>
        public enum WeaponInstBehaviourE
        {
            Classic,//классические объекты разлива, и их поведение(не сложное)
            WaterSlickWithElectricity,//мгновенно появляющаяся мокрая лужа + бьюшая током примесь
            ThrowableObject//объект который выкидывается и ведет себя как физ.звкон(бомба,гранаты)
        }

        public enum WeaponInstPathE
        {
            OilSlickInst,
            WaterSlickInst,
            ElectricitySlickInst,
            GrenadeInst,
            SmokeGrenadeInst
        }


		public enum WeaponTypeE
		{
			Knife, 
			Fist,
			StunBaton,
			OilSlick,
			TreeFall,
			GasExplosion,
			Bookshelf,
			StunWithWaterSpot,
			KillElectricWithWaterSpot,
			StunningSlick,
			KillingSlick,
			HeckFallIn,
			KillAndHideBody,
			HideBody,
			FireBarrelExplosion,
			BombExplosion,
			InflictDamage,
			KillAndHideBodyAfterFallAndCarriedBody,
			KillingHorse,
			InflictDamageAccidentReportedCovered,
			GroupStunning,
			Sword,
			SingleMeeleSpecial,
			ThrowGrenade,
			ThrowGrenadeSmokeNinja,
			FireInRooms,
			BlindingSmoke,
			AcidSmoke,
			GirlStunAttack,
			Saw,
			HibernationAttack,
			TankFire,
			AddFun
		}

		/// <summary>
		/// Kept by types the constructor's switch leaves out, such as StunBaton or
		/// HibernationAttack.
		/// </summary>
		public DamageTypeE DamageType = DamageTypeE.Stun;
        public int DamageVal = 0;
        /// <summary>
        /// Used as the ray-cast mask when CheckRaytrace is set.
        /// </summary>
        public int LayerMaskParams = 512;
        public bool SingleTarget = true;//только одна жертва, при true
        public bool CheckRaytrace = false;
        /// <summary>
        /// Both the overlap-sphere radius and the inclusive distance limit in CheckByWeapon.
        /// </summary>
        public int Radius;
        public int StunTime;
        public int RandRange;
        /// <summary>
        /// Counts affected NPCs over the weapon's whole life; MeleeAttack resets only KilledCount.
        /// </summary>
        public int VictimsCount;
        public int VictimsDifferenceCount;
        public int KilledCount;
        public NpcBase LastVictim;
        /// <summary>
        /// GameObject instance ids of NPC clips this weapon must spare; AddMaskToWeapon may swap in
        /// a list shared with the caller.
        /// </summary>
        public List<int> MaskId = new List<int>();
        public WeaponTypeE WeaponType;
        public List<WeaponInstDescriptior> InstList = new List<WeaponInstDescriptior>();
        /// <summary>
        /// Run on a kill, and without any status check for the No and Effects damage types.
        /// </summary>
        public List<Action> OnKillList = new List<Action>();
        public bool AccidentalKill;
        public bool BloodSplash;
        public ReachTypeE ReachType = ReachTypeE.Melee;
        public int PercentToHideBody = 0;//процент вероятности  убрать  tесо npc после повреждения

        private WeaponInstDescriptior instDescriptior;
        public StatusEffectData.EffectTidE appliedEffect;

        #region positoins settings
        private Vector2 instPostitionModificator = Vector2.zero;
        #endregion

        public Weapon(WeaponTypeE weaponType, Vector2 instPostitionModificator = default(Vector2))
        {
            WeaponType = weaponType;
            this.instPostitionModificator = instPostitionModificator;
            // What a hit does follows the weapon's type; the other types stun.
            switch (weaponType)
            {
                case WeaponTypeE.Knife: case WeaponTypeE.Fist: case WeaponTypeE.Sword: case WeaponTypeE.Saw:
                case WeaponTypeE.SingleMeeleSpecial: case WeaponTypeE.TreeFall: case WeaponTypeE.GasExplosion:
                case WeaponTypeE.Bookshelf: case WeaponTypeE.KillElectricWithWaterSpot: case WeaponTypeE.KillingSlick:
                case WeaponTypeE.HeckFallIn: case WeaponTypeE.KillAndHideBody: case WeaponTypeE.FireBarrelExplosion:
                case WeaponTypeE.BombExplosion: case WeaponTypeE.InflictDamage: case WeaponTypeE.KillAndHideBodyAfterFallAndCarriedBody:
                case WeaponTypeE.KillingHorse: case WeaponTypeE.InflictDamageAccidentReportedCovered:
                case WeaponTypeE.FireInRooms: case WeaponTypeE.AcidSmoke: case WeaponTypeE.TankFire:
                    DamageType = DamageTypeE.Damage;
                    break;
                case WeaponTypeE.BlindingSmoke:
                    DamageType = DamageTypeE.Smoke;
                    break;
                case WeaponTypeE.AddFun:
                    DamageType = DamageTypeE.Effects;
                    break;
            }
        }


        /// <summary>
        /// Empties the lists in place rather than replacing them, so a MaskId list shared through
        /// AddMaskToWeapon is emptied for its other holders too.
        /// </summary>
        public void Destruct()
        {
            OnKillList.Clear();
            InstList.Clear();
            MaskId.Clear();
        }
    }
}
