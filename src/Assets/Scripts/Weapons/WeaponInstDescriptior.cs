/*
 * Builds a descriptor that pairs a weapon instance path with its damage type, instance behaviour
 * and spawn position offset, using a fixed table in the static ConstructInst factory instead of
 * the empty constructor.
 */
using UnityEngine;

namespace Assets.Scripts.Weapons
{
    public class WeaponInstDescriptior
    {
        public Weapon.WeaponTypeE DamageType;
        public Weapon.WeaponInstPathE Path;
        public Weapon.WeaponInstBehaviourE InstBehaviour;
        public Vector2 InstPostitionOffset;

        public WeaponInstDescriptior()
        {

        }

        /// <summary>
        /// Only the four listed paths are filled in; any other value returns a descriptor whose
        /// fields all keep their defaults, so Path is then the enum's zero value and not the
        /// argument.
        /// </summary>
        public static WeaponInstDescriptior ConstructInst(Weapon.WeaponInstPathE instType)
        {
            WeaponInstDescriptior desc = new WeaponInstDescriptior();
            switch (instType)
            {
                case Weapon.WeaponInstPathE.ElectricitySlickInst:
                    desc.Path = instType;
                    desc.InstPostitionOffset = new Vector2(-20f, -15f);
                    desc.DamageType = Weapon.WeaponTypeE.KillingSlick;
                    desc.InstBehaviour = Weapon.WeaponInstBehaviourE.WaterSlickWithElectricity;
                    break;
                // Water slick sets no behaviour or offset, leaving InstBehaviour at its default
                // and InstPostitionOffset at (0, 0).
                case Weapon.WeaponInstPathE.WaterSlickInst:
                    desc.Path = instType;
                    desc.DamageType = Weapon.WeaponTypeE.StunningSlick;
                    break;
                case Weapon.WeaponInstPathE.GrenadeInst:
                    desc.Path = instType;
                    desc.DamageType = Weapon.WeaponTypeE.GroupStunning;
                    desc.InstBehaviour = Weapon.WeaponInstBehaviourE.ThrowableObject;
                    break;
                case Weapon.WeaponInstPathE.SmokeGrenadeInst:
                    desc.Path = instType;
                    desc.DamageType = Weapon.WeaponTypeE.BlindingSmoke;
                    desc.InstBehaviour = Weapon.WeaponInstBehaviourE.ThrowableObject;
                    break;
            }

            return desc;
        }
    }
}
