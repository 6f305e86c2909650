/*
 * Resolves weapon hits against NPCs and spawns the objects a weapon leaves in the scene.
 * PlayDamageInPosition is the entry point: a melee weapon sweeps an overlap sphere, filters each
 * NPC it finds through CanReachNpc and CheckByWeapon (radius, mask, self, optional raycast), and
 * applies the effect in AddDamageToNpc, which branches on DamageType and may then hide the body.
 * Each descriptor in the weapon's InstList then becomes a WeaponInstBase object. That object is
 * placed and kept in the static instance's list until DestroyAllWeaponInst destructs them all.
 * AvailableVictim and the trap check reuse the same sweep to pick or hit one NPC.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Npc;
using UnityEngine;
using Assets.Scripts.SceneObjects;
using Assets.Scripts.Core.ParticlesSystem;
using Assets.Scripts.Core.RayCaster;
using Assets.Scripts.Core.GameObjectManager;



namespace Assets.Scripts.Weapons
{

    public class DamageController
    {
        /// <summary>
        /// Every object made by CreatePrefabInstance is kept here so DestroyAllWeaponInst can
        /// destruct it; nothing else removes entries.
        /// </summary>
        private List<WeaponInstBase> _weaponInstList = new List<WeaponInstBase>();

        public DamageController() { }

        public static DamageController Instance
        {
            get { return _instance; }
        }


        //вызывается при атаке оружия...назначение урона
        public static void PlayDamageInPosition(Vector3 position, Weapon damage, NpcBase npc = null)
        {
            //если атакует npc
            if (npc != null)
            {
                npc.AddLog("Attack", damage.WeaponType.ToString());
            }

            //атака всех вблизи
            if (damage.ReachType == Weapon.ReachTypeE.Melee)
            {
                // Only Melee weapons sweep for victims; an AreaSplash weapon only spawns its
                // instances below.
                MeleeAttack(damage, position, npc);
            }

            //атака объекта в точке
            foreach (WeaponInstDescriptior instDescriptor in damage.InstList)//проходим по всем инстанциям оружия (например настил масла)
            {
                // Runs for both reach types, after the sweep, passing MaskId so the spawned object
                // spares the same NPCs; the Vector3 position narrows to Vector2, dropping z.
                CreatePrefabInstance(instDescriptor, position, damage.MaskId);
            }
        }


        /// <summary>
        /// The attacker must face the victim or stand closer than 10 units to it, and CheckByWeapon
        /// then uses the attacker's own CurrWeapon and ray-cast position. Example: a victim 6 units
        /// behind passes the first test, but still fails if that weapon's Radius is 5.
        /// </summary>
        public static bool CanReachNpc(NpcBase attackerNpc, NpcBase victimNpc)
        {
            if (attackerNpc == null || attackerNpc.CurrWeapon == null || victimNpc == null) return false;
         
            bool isPropperCone = NpcController.PropperDirection(attackerNpc, victimNpc.GetReyCastPosition());

            //coz i check how far in another way
            float distance = Vector2.Distance(attackerNpc.GetReyCastPosition(), victimNpc.GetReyCastPosition());

            if ((isPropperCone || distance<10) && CheckByWeapon(victimNpc, attackerNpc.CurrWeapon, attackerNpc.GetReyCastPosition(), attackerNpc))
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Reach test with no attacking NPC, such as a trap: no facing rule and no self-exclusion,
        /// only CheckByWeapon.
        /// </summary>
        public static bool CanReachNpc(NpcBase victimNpc, Weapon weapon, Vector2 attackerPos)
        {
            if (victimNpc == null) return false;

            return CheckByWeapon(victimNpc, weapon, attackerPos);
        }


        /// <summary>
        /// Checks is npc in target after target, distance to npc and npc in mask
        /// </summary>
        static bool CheckByWeapon(NpcBase victimNpc, Weapon weapon, Vector2 attackerPos, NpcBase attacker = null)
        {
            // Distance is 2D between ray-cast positions; a distance equal to Radius still counts
            // as in range.
            float distance = Vector2.Distance(attackerPos, victimNpc.GetReyCastPosition());
            if (distance <= weapon.Radius)//дистанция о радиуса поражения оружия
            {
                bool isAttackerEqualToVictim = false;
                if (attacker != null)
                {
                    isAttackerEqualToVictim = GOManager.Equals(attacker.GetNpcCompsData().Clip, victimNpc.GetNpcCompsData().Clip);
                }

                if (!IsInMask(victimNpc, weapon.MaskId) && !isAttackerEqualToVictim)
                {
                    if (weapon.CheckRaytrace)
                    {
	                    // With CheckRaytrace set, a ray from the attacker using LayerMaskParams
	                    // must hit the victim's own transform; otherwise range, mask and self
	                    // checks are enough.
	                    if (RaycastHelper.RaycastPingOneObject(attackerPos,
	                                                           victimNpc.GetReyCastPosition(),
	                                                           victimNpc.GetNpcCompsData().Clip.transform,
	                                                           weapon.LayerMaskParams))
	                    {
		                    return true;
	                    }
	                }
	                else
	                {
		                return true;
	                }
                }
            }

            return false;
        }


        //проверка может ли жертва быть убита
        //если оружие имеет несколько жертв, то функция может быть вызвана много раз
        public static bool AddDamageToNpc(NpcBase npc, Weapon weapon)
        {
            // Set before any check, so LastVictim names the NPC last tried even when the hit is
            // refused.
            weapon.LastVictim = npc;

            if (npc.StatusData.WeaponImmuneList.Contains(weapon.WeaponType)) return false;


            if (weapon.DamageType == Weapon.DamageTypeE.Damage)
            {
                if (NpcStatusDataController.CompareToStatus(npc, NpcStatusDataController.StatusE.CanBeKilled))
                {
                    weapon.OnKillList.ForEach(e=>e());

                    NpcController.KillNpc(npc);
                    if (weapon.BloodSplash)
                    {
                        npc.StartBloodSmashEmmiter();
                    }

                    //убийство
                    weapon.VictimsCount++;
                    // Both counters rise per affected NPC. MeleeAttack zeroes KilledCount before
                    // each candidate, while VictimsCount grows across calls; ElectrisityFloorPool
                    // reads it to retire after three victims.
                    weapon.KilledCount++;
                    //если убит особым способом
                    npc.StatusData.KilledWithAccident = weapon.AccidentalKill;


                    // Runs after KilledWithAccident is set from the weapon, so its random rule can
                    // still force that flag to true.
                    CheckHideBody(npc, weapon);

                    return true;
                }
            } else if (weapon.DamageType == Weapon.DamageTypeE.Stun)
            {
                if (NpcStatusDataController.CompareToStatus(npc, NpcStatusDataController.StatusE.CanBeStunned))
                {
                        weapon.VictimsCount++;
                        weapon.KilledCount++;

                        // Random.Range with int arguments excludes the upper bound: StunTime 100
                        // and RandRange 20 give 80 to 119, and RandRange 0 gives exactly StunTime.
                        npc.BaseAiComp.StoonNpc(weapon.StunTime + UnityEngine.Random.Range(-weapon.RandRange, weapon.RandRange));

                        if (weapon.WeaponType == Weapon.WeaponTypeE.HibernationAttack)
                        {
                            npc.StatusData.IsHibernated = true;
                        }

                        return true;
                }
            }
            else if (weapon.DamageType == Weapon.DamageTypeE.Smoke)
            {
                // Blinding and invisibility are tested separately, so one hit can apply either,
                // both or neither; the result is true if any applied, but the counters rise only
                // for blinding.
                bool result = false;
                if (NpcStatusDataController.CompareToStatus(npc, NpcStatusDataController.StatusE.CanBeBlinded))
                {
                    weapon.VictimsCount++;
                    weapon.KilledCount++;

                    // An existing effect has its duration refreshed instead of a second being
                    // added, so repeated smoke ticks keep one effect alive; invisibility below
                    // follows the same rule.
                    StatusEffectData existingBlind = StatusEffectController.GetInList(npc, StatusEffectData.EffectTidE.Blind);
                    if (existingBlind != null)
                    {
                        existingBlind.RefreshDuration();
                    }
                    else
                    {
                        StatusEffectController.AddUnique(npc, StatusEffectData.EffectTidE.Blind);
                    }
                    result = true;
                }

                if (NpcStatusDataController.CompareToStatus(npc, NpcStatusDataController.StatusE.CanBecomeInvisible))
                {
                    StatusEffectData existingInvisible = StatusEffectController.GetInList(npc, StatusEffectData.EffectTidE.Invisible);
                    if (existingInvisible != null)
                    {
                        existingInvisible.RefreshDuration();
                    }
                    else
                    {
                        StatusEffectController.AddUnique(npc, StatusEffectData.EffectTidE.Invisible);
                    }
                    result = true;
                }
                return result;
            }
            else if (weapon.DamageType == Weapon.DamageTypeE.No)
            {
                // No and Effects skip every status check and always report success after running
                // the callbacks.
                weapon.OnKillList.ForEach(e=>e());
                return true;
            }
            else if (weapon.DamageType == Weapon.DamageTypeE.Effects)
            {
                weapon.OnKillList.ForEach(e => e());
                StatusEffectController.AddUnique(npc, StatusEffectData.EffectTidE.JoyEvent);
                return true;
            }

            return false;
        }

        /// <summary>
        /// The three type rules and the random rule are independent ifs, so one kill can trigger a
        /// type rule and the random rule together; each rule marks the body reported to cops and
        /// covered.
        /// </summary>
        private static void CheckHideBody(NpcBase npc, Weapon damageType)
        {
            //убить и убрать труп после падения убитого в падение малое или падения убитого завернутого в ковер
            if (damageType.WeaponType.Equals(Weapon.WeaponTypeE.KillAndHideBodyAfterFallAndCarriedBody) || 
			    damageType.WeaponType.Equals(Weapon.WeaponTypeE.FireInRooms))
            {
                npc.BaseAiComp.FallAndHideBody();
                npc.StatusData.IsReportedToCops = true;
                npc.StatusData.IsCovered = true;
            }

            //убить и убрать труп после падения убитого завернутого в ковер
            if (damageType.WeaponType.Equals(Weapon.WeaponTypeE.KillAndHideBody))
            {
                npc.BaseAiComp.HideBody();
                npc.StatusData.IsReportedToCops = true;
                npc.StatusData.IsCovered = true;
            }

            if (damageType.WeaponType.Equals(Weapon.WeaponTypeE.InflictDamageAccidentReportedCovered))
            {
                npc.StatusData.IsReportedToCops = true;
                npc.StatusData.IsCovered = true;
            }

            // Random.Range(0, 100) yields 0 to 99 and the test is inclusive: 30 succeeds on 31 of
            // 100 rolls, and 99 or more always succeeds; zero skips the roll.
            if (damageType.PercentToHideBody > 0)
            {
                if (UnityEngine.Random.Range(0, 100) <= damageType.PercentToHideBody)
                {
                    npc.StatusData.KilledWithAccident = true;
                    npc.StatusData.IsReportedToCops = true;
                    npc.StatusData.IsCovered = true;
                    npc.ShowHorizontalRoadBloodTraceAndHideBody();
                }
            }
        }

        //Call it by PlayDamageInpos
        public static void CreatePrefabInstance(WeaponInstDescriptior instData, Vector2 position, List<int> maskList)
        {
            WeaponInstBase prefabInst = null;

            // ThrowableObject always becomes a SmokeGrenade; Classic or any other behaviour is
            // logged and nothing is created or stored.
            if (instData.InstBehaviour == Weapon.WeaponInstBehaviourE.WaterSlickWithElectricity)
            {
                prefabInst = new ElectrisityFloorPool();
            }                 
            else if (instData.InstBehaviour == Weapon.WeaponInstBehaviourE.ThrowableObject)
            {
                prefabInst = new SmokeGrenade();
            }
            else
            {
                Debug.Log("Please create inst properly");
                return;
            }

            // If the prefab fails to load, Clip stays null and placement is skipped, but the
            // object is still stored and later destructed.
            prefabInst.Create(instData);
            
            if (prefabInst.Clip != null)
            {
                // Must follow Create, which builds WeaponDamage; the weapon's MaskId becomes the
                // caller's list object itself, so later changes to either list show in both.
                prefabInst.AddMaskToWeapon(maskList);
                GOManager.SetParent(GameController.Instance.ObjectsContainer, prefabInst.Clip, true);
                // The hit point plus the descriptor's offset: (3, 1) plus (0, -0.5) places the
                // clip at (3, 0.5).
                Vector2 calcPos = position + instData.InstPostitionOffset;
                GOManager.SetPosition(prefabInst.Clip, calcPos, false);
                prefabInst.Clip.transform.localScale = Vector3.one;
            }

            _instance._weaponInstList.Add(prefabInst);
        }

        static bool IsInMask(NpcBase npc, List<int> listId)
        {
            // Matches the GameObject instance id of the NPC's clip; an empty list masks nothing.
            return listId.Any(mask => mask == npc.GetNpcCompsData().Clip.gameObject.GetInstanceID());
        }

        public static void DestroyAllWeaponInst()
        {
            _instance._weaponInstList.ForEach(e=>e.Destruct());
            _instance._weaponInstList.Clear();
        }

        static readonly DamageController _instance = new DamageController();

        /// <summary>
        /// Applies damage to each reachable NPC among the colliders within Radius, in the order
        /// Physics returns them, using the same layer mask value as LayerMaskParams' default.
        /// </summary>
        private static void MeleeAttack(Weapon weapon, Vector3 attackerPos, NpcBase attackerNpc = null)
        {
            //get all colliders in radius att OverlapSphere
            //search for npc via colliders and add dmagetoNpc
            Collider[] inRangeArr = Physics.OverlapSphere(attackerPos, weapon.Radius, 512);

            weapon.LastVictim = null;
            for (int i = 0; i < inRangeArr.Length; i++)
            {
                NpcBase targetNpc = NpcController.GetNpcFromObject(inRangeArr[i].gameObject);
                bool isInTarget = false;

                if (attackerNpc != null)//если атакующий npc
                {
                    // The reach test follows the attacking NPC's facing and CurrWeapon, while
                    // AddDamageToNpc still applies the weapon passed in.
                    isInTarget = CanReachNpc(attackerNpc, targetNpc);
                }
                else
                {
                    isInTarget = CanReachNpc(targetNpc, weapon, attackerPos);
                }

                // Zeroed before every candidate, so after the sweep KilledCount reflects at most
                // the last candidate tried.
                weapon.KilledCount = 0;
                if (isInTarget)
                {
                    if (AddDamageToNpc(targetNpc, weapon))
                    {
                        // Stops at the first NPC actually affected; a refused hit lets the sweep
                        // go on.
                        if (weapon.SingleTarget)
                        {
                            break;

                        }
                    }
                }
            }
        }

        /// <summary>
        /// With an attacker, returns the nearest killable NPC it can reach, measured between clip
        /// transforms. Without one, returns the last killable NPC in collider order, with no reach
        /// or distance test. Returns null when none qualifies.
        /// </summary>
        public static NpcBase AvailableVictim(Weapon weapon, Vector3 attackerPos, NpcBase attackerNpc = null)
        {
            NpcBase targetNpc = null;
            Collider[] inRangeArr = Physics.OverlapSphere(attackerPos, weapon.Radius, 512);
            float minDistance = float.PositiveInfinity;

            for (int i = 0; i < inRangeArr.Length; i++)
            {
                NpcBase tempTargetNpc = NpcController.GetNpcFromObject(inRangeArr[i].gameObject);

                if (tempTargetNpc == null || !NpcStatusDataController.CompareToStatus(tempTargetNpc, NpcStatusDataController.StatusE.CanBeKilled))
                    continue;

                if (attackerNpc == null)
                {
                    targetNpc = tempTargetNpc;
                }
                else if(CanReachNpc(attackerNpc, tempTargetNpc))
                {
                    float distance = Vector2.Distance(attackerNpc.GetNpcCompsData().Clip.transform.position, tempTargetNpc.GetNpcCompsData().Clip.transform.position);
                    if (distance < minDistance)
                    {
                        minDistance = distance;
                        targetNpc = tempTargetNpc;
                    }
                }

            }

            return targetNpc;
        }


        /// <summary>
        /// Hits at most one NPC that passes the weapon's reach check from the trap and stands
        /// within 10 units of the player. Returns true exactly when an NPC was handed to
        /// AddDamageToNpc, even if that call refused it; an empty sweep gives false.
        /// </summary>
        public static bool CheckVictimBetweenPlayerAndTrapAndInflictDamage(Weapon weapon, Vector3 attackerPos)
        {
            bool result=false;
            //get all colliders in radius att OverlapSphere
            //search for npc via colliders and add dmagetoNpc
            Collider[] inRangeArr = Physics.OverlapSphere(attackerPos, weapon.Radius, 512);
            for (int i = 0; i < inRangeArr.Length; i++)
            {
                NpcBase targetNpc = NpcController.GetNpcFromObject(inRangeArr[i].gameObject);

                // Evaluated before the null check, but CanReachNpc returns false for a null
                // victim, so a collider without an NPC leaves result false.
                result = CanReachNpc(targetNpc, weapon, attackerPos);
                if (targetNpc == null) continue;
                var distance = Vector3.Distance(targetNpc.GetReyCastPosition(), (NpcController.GetPlayer().GetReyCastPosition()));
                if (distance > 10) result = false;
                if (result)
                {
                    if (targetNpc != null)
                    {
                        // A victim facing the trap is turned to 0 or 180 degrees around z, by
                        // IsFlipped, before the damage.
                        var propperDir = NpcController.PropperDirection(targetNpc, attackerPos);
                        if (propperDir)
                        {
                            if (targetNpc.StatusData.IsFlipped)
                            {
                                targetNpc.GetNpcCompsData().Clip.transform.eulerAngles = new Vector3(0, 0, 0); //опрокидывание спиной к персонажу
                            } else {
                                targetNpc.GetNpcCompsData().Clip.transform.eulerAngles = new Vector3(0, 0, 180); //опрокидывание лицом
                            }
                        }
                        AddDamageToNpc(targetNpc, weapon);
                        break;
                    }
                }
            }
            return result;
        }
    }
}
