/*
 * Switches a character to a new AI type in a fixed order: take it off NpcController's special
 * list, record the type, attach or reuse the matching AI component, set the status flags, and add
 * it back to the list. RemoveFromSpecList runs before the type and flags change, and AddToSpecList
 * runs after.
 */
using Assets.Scripts.Char;
using Assets.Scripts.Npc;
using UnityEngine;

namespace Assets.Scripts.Controllers.Npc
{
    /// <summary>
    /// Gives a character the AI of its type: the AI component on its clip (CharLogic for the
    /// player) and the status flags the type stands for.
    /// </summary>
    public static class NpcAiController
    {
        public enum NpcAiTypeE
        {
            Normal,
            Player,
            Cop,
            SWAT,
            Doctor,
            Mario,
            Security,
            SpecialAgent,
            DealerSwat,
            PlayerBodyguard,
            Creature,
            Alien,
            Biker,
            BodyBilders,
            Butcher,
            Fireman,
            GoGoGirl,
            PestControl,
            Racer,
            SimpleGirls
        }

        public static void UpdateAiToType(NpcBase npc, NpcAiTypeE type)
        {
            GameObject clip = npc.GetNpcCompsData().Clip;
            NpcStatusData status = npc.StatusData;
            NpcController.RemoveFromSpecList(npc);
            status.NpcAiType = type;

            // The player gets CharLogic and every other type gets NpcBaseAi. For a non-player
            // type, GetComponent also finds an existing CharLogic, since CharLogic is an
            // NpcBaseAi; a repeated call adds no second component.
            NpcBaseAi ai = type == NpcAiTypeE.Player ? clip.GetComponent<CharLogic>() : clip.GetComponent<NpcBaseAi>();
            if (ai == null)
                ai = type == NpcAiTypeE.Player ? clip.AddComponent<CharLogic>() : clip.AddComponent<NpcBaseAi>();
            npc.BaseAiComp = ai;

            // Every flag is assigned on each call, so the previous type's flags are cleared.
            // Example: DealerSwat sets IsSWAT, PlayerBodyguard sets IsBodyguard, and only Normal
            // marks a visitor.
            status.IsCop = type == NpcAiTypeE.Cop;
            status.IsSWAT = type == NpcAiTypeE.SWAT || type == NpcAiTypeE.DealerSwat;
            status.IsDoctor = type == NpcAiTypeE.Doctor;
            status.IsMario = type == NpcAiTypeE.Mario;
            status.IsBodyguard = type == NpcAiTypeE.Security || type == NpcAiTypeE.PlayerBodyguard;
            status.IsCreature = type == NpcAiTypeE.Creature;
            status.IsVisitor = type == NpcAiTypeE.Normal;
            status.CanSearchBodies = type == NpcAiTypeE.Normal || type == NpcAiTypeE.Cop;
            if (type == NpcAiTypeE.Player)
            {
                npc.SetPlayer();
                NpcController.SetPlayer(npc);
            }
            NpcController.AddToSpecList(npc);
        }
    }
}
