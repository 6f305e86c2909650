/*
 * Keeps each NPC's StatusEffectsList and the status flags tied to it in step. ProcessNpcEffect is
 * the per-NPC pass: it merges effects from inventory items, runs every effect, then drops finished
 * one-shot effects. Dropping goes through RemoveByTid, which first reverts flags in AffectStatuses
 * and then removes the entries; AffectStatuses can chain into adding or removing other effects.
 * The AddUnique overloads allow at most one entry per effect id. RemoveInTurn only marks an
 * effect, leaving removal to the next ProcessNpcEffect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Npc;
using UnityEngine;

namespace Assets.Scripts.Controllers.Npc
{
    public class StatusEffectController
    {
        /// <summary>
        /// Parameter effects are reset first so that only effects processed in this pass count.
        /// </summary>
        public static void ProcessNpcEffect(NpcBase npc)
        {
            npc.ParamsData.ResetEffects();

            //Take effects from items

            foreach (var item in npc.GetInventory().GetInventoryList())
            {
                if (item.GetEffectData() != null)
                {
                    // An item effect already in the list is not added twice, so items carried
                    // across passes keep one entry.
                    if (npc.StatusEffectsList.Count == 0
                        || !npc.StatusEffectsList.Contains(item.GetEffectData()))
                    {
                        npc.StatusEffectsList.Add(item.GetEffectData());
                    }
                }
            }

            if (npc.StatusEffectsList.Count > 0)
            {
                for (int i = 0; i < npc.StatusEffectsList.Count; i++)
                {
                    npc.StatusEffectsList[i].ProcessEffect();
                }

                // Ids are collected before the RemoveAll below, because the entries are gone
                // afterwards.
                List<StatusEffectData.EffectTidE> saved = new List<StatusEffectData.EffectTidE>();

                foreach (var item in npc.StatusEffectsList)
                {
                    if (item.IsPlayed && !item.Continuous)
                    {
                        saved.Add(item._effectTid);
                    }
                }

                npc.StatusEffectsList.RemoveAll(e => e.IsPlayed && !e.Continuous);

                // RemoveByTid removes every entry with that id, including any continuous one that
                // shares it, and reverts the matching flags.
                saved.ForEach(e =>
                {
                    RemoveByTid(npc, e);
                });
            }
        }


        /// <summary>
        /// Adds a new effect for the id only when no entry with that id exists; a null npc is
        /// ignored.
        /// </summary>
        public static void AddUnique(NpcBase npc, StatusEffectData.EffectTidE tid)
        {
            if (npc != null && !npc.StatusEffectsList.Any(e => e._effectTid == tid))
            {
                npc.StatusEffectsList.Add(new StatusEffectData(npc, tid));
            }
        }

        /// <summary>
        /// The uniqueness check is by effect id, so an effect object with an id already present is
        /// dropped.
        /// </summary>
        public static void AddUnique(NpcBase npc, StatusEffectData effect)
        {
            if (!npc.StatusEffectsList.Any(e => e._effectTid == effect._effectTid))
            {
                npc.StatusEffectsList.Add(effect);
            }
        }

        /// <summary>
        /// Returns the first entry with the id, or null when none exists or npc is null.
        /// </summary>
        public static StatusEffectData GetInList(NpcBase npc, StatusEffectData.EffectTidE tid)
        {
            if (npc == null)
            {
                return null;
            }
            return npc.StatusEffectsList.FirstOrDefault(e => e._effectTid == tid);
        }

        public static void RemoveByTid(NpcBase npc, StatusEffectData.EffectTidE tid)
        {
            // Flags are reverted before the entries are removed.
            AffectStatuses(npc, tid);
            npc.StatusEffectsList.RemoveAll(e => e._effectTid == tid);
        }

        /// <summary>
        /// Clears the status flags tied to an effect id; ids without a case change nothing.
        /// </summary>
        public static void AffectStatuses(NpcBase npc, StatusEffectData.EffectTidE tid)
        {
            switch (tid)
            {
                case StatusEffectData.EffectTidE.Alerted:
                    {
                        npc.StatusData.IsAlerted = false;
                    }
                    break;
                case StatusEffectData.EffectTidE.MassacreMode:
                    {
                        npc.StatusData.IsMassacreMode = false;
                        npc.StatusData.MassacreTimeVal = 0;

                        // Ending massacre mode leaves the NPC exhausted and ends the saw-touch
                        // effect.
                        AddUnique(npc, StatusEffectData.EffectTidE.Exhausted);
                        RemoveByTid(npc, StatusEffectData.EffectTidE.SawTouch);
                    }
                    break;
                case StatusEffectData.EffectTidE.Exhausted:
                    {
                        // An NPC that is free to move plays the get-up animation and stays
                        // exhausted until the animation finishes; in any other state the flag
                        // clears at once.
                        if (!npc.StatusData.IsDead && !npc.StatusData.IsArrested && !npc.StatusData.IsStuned && npc.StatusData.CarryingNpc == null)
                        {
                            npc.LaunchAnimation(NpcBase.AnimationTypeE.ExhaustedGetUp);
                            // Assignment replaces any completion handler already on the animator.
                            npc.GetNpcCompsData().AnimatorComp.AnimationCompleted = delegate (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b)
                            {
                                npc.StatusData.IsExhausted = false;
                            };
                        }
                        else
                        {
                            npc.StatusData.IsExhausted = false;
                        }
                    }
                    break;

                case StatusEffectData.EffectTidE.Blind:
                    {
                        npc.StatusData.IsBlinded = false;
                    }
                    break;
                case StatusEffectData.EffectTidE.MeleeWeaponsImmune:
                    {
                        // Knife, Sword and Saw are taken out of the immune list.
                        npc.StatusData.WeaponImmuneList.Remove(Weapons.Weapon.WeaponTypeE.Knife);
                        npc.StatusData.WeaponImmuneList.Remove(Weapons.Weapon.WeaponTypeE.Sword);
                        npc.StatusData.WeaponImmuneList.Remove(Weapons.Weapon.WeaponTypeE.Saw);
                    }
                    break;
                case StatusEffectData.EffectTidE.Invisible:
                    {
                        npc.StatusData.Invisible = false;
                    }
                    break;
            }
        }


        /// <summary>
        /// Marks the effect as played and not continuous, so the next ProcessNpcEffect removes it
        /// and reverts its flags.
        /// </summary>
        public static void RemoveInTurn(NpcBase npc, StatusEffectData.EffectTidE tid)
        {
            var item = GetInList(npc, tid);
            if (item != null)
            {
                item.Continuous = false;
                item.IsPlayed = true;
            }
        }

        /// <summary>
        /// All, Player and AllExceptPlayer are handled; any other target gives an empty list.
        /// </summary>
        private static List<NpcBase> ChooseTargets(StatusEffectData.EffectTargetE effectTarget)
        {
            List<NpcBase> targetsNpc = new List<NpcBase>();

            if (effectTarget == StatusEffectData.EffectTargetE.All)
            {
                targetsNpc.AddRange(NpcController.GetNpcList());
            }

            if (effectTarget == StatusEffectData.EffectTargetE.Player)
            {
                targetsNpc.Add(NpcController.GetPlayer());
            }

            if (effectTarget == StatusEffectData.EffectTargetE.AllExceptPlayer)
            {
                targetsNpc.AddRange(NpcController.GetNpcList().Where(e => !e.StatusData.IsPlayer));
            }

            return targetsNpc;
        }

        /// <summary>
        /// Only SneakersSpeed and AvoidArrest can be applied, and only to an NPC that is alive, not
        /// stunned and not arrested; every other effect returns false.
        /// </summary>
        private static bool CanApplyEffect(NpcStatusData data, StatusEffectData.EffectTidE effect)
        {
            if (effect == StatusEffectData.EffectTidE.SneakersSpeed)
            {
                return !data.IsDead && !data.IsStuned && !data.IsArrested;
            }

            if (effect == StatusEffectData.EffectTidE.AvoidArrest)
            {
                return !data.IsDead && !data.IsStuned && !data.IsArrested;
            }
            return false;
        }
    }
}
