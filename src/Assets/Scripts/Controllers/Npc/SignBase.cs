/*
 * Describes one overhead indicator shown above an NPC, and provides two static factories that
 * build it. GetSignByTid starts from the field defaults and then applies per-type overrides for
 * position, slot, container and priority. GetSignByStatusMod builds a mod icon that carries a
 * background colour flag. SignController collects these objects, puts each one in the upper or
 * lower slot or in the float pool, and in each slot keeps the one with the lowest Priority.
 * SignContainer then draws the chosen sign using its container type, colour, dimensions and
 * emitter.
 */
using System;
using Assets.Scripts.Npc;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using UnityEngine;

namespace Assets.Scripts.Controllers.Npc
{
    public class SignBase
    {
        /// <summary>
        /// Lower values win their slot, because the controller sorts ascending and takes the first
        /// sign; GetSignByTid defaults this to the enum ordinal.
        /// </summary>
        public int Priority;
        public StateAnimationTypeE Type;
        /// <summary>
        /// Left unset, this is Upper, the first enum member. So a sign goes to the upper slot
        /// unless a case below sets Lower.
        /// </summary>
        public AliginPositionE AliginPosType;
        /// <summary>
        /// Defaults to AnimatorSign. FloatSignPool sends the sign to the pooled floating effects
        /// instead of a slot.
        /// </summary>
        public SignClipTypeE SignContainerType;
        /// <summary>
        /// Defaults to No, so no emitter is enabled unless a case sets one.
        /// </summary>
        public SignEmmiterTypeE SignEmmiterType;
        /// <summary>
        /// Width and height that a sliced sign is drawn with. Progress bars compute the width as
        /// DimensionsOnePercent.x times a value.
        /// </summary>
        public Vector2 Dimensions = Vector2.zero;
        /// <summary>
        /// Width of one percent of a progress bar; for example 0.5 times a value of 40 gives a
        /// width of 20.
        /// </summary>
        public Vector2 DimensionsOnePercent = Vector2.zero;
        /// <summary>
        /// Offset added to the slot's default local position; the lower slot starts at (0, -10).
        /// </summary>
        public Vector2 PositionModification = Vector2.zero;
        /// <summary>
        /// Also used as the animation clip name that SignContainer plays, so it must match a clip
        /// in the animator's library.
        /// </summary>
        public String Name = string.Empty;
        public Color SignColor = Color.white;
        public string UpdateTag = string.Empty;
        public string TextSign = string.Empty;
        /// <summary>
        /// When true, SignContainer shows the background sprite behind the animated sign.
        /// </summary>
        public bool isModIcon;
        /// <summary>
        /// Chooses the red background colour instead of the green one for mod icons.
        /// </summary>
        public bool IsNegativeColor;

        /// <summary>
        /// Mod icons take the status enum's name as their clip name and get priority 0, so they can
        /// win the upper slot. They stay Upper with an AnimatorSign container.
        /// </summary>
        public static SignBase GetSignByStatusMod(NpcStatusDataController.StatusModE status, bool isNegative)
        {
            SignBase sign = new SignBase();
            sign.Type = StateAnimationTypeE.ModSign;
            sign.Name = status.ToString();
            sign.Priority = 0;
            sign.isModIcon = true;
            sign.IsNegativeColor = isNegative;
            sign.PositionModification = new Vector2(0f, 7f);
            return sign;
        }

        /// <summary>
        /// Builds a sign for an animation type. Its priority starts as the type's ordinal, for
        /// example Question 17 and Terrifying 18, so Question wins when both are upper.
        /// </summary>
        public static SignBase GetSignByTid(StateAnimationTypeE type)
        {
            SignBase sign = new SignBase();

            sign.Type = type;
            sign.Name = type.ToString();
            // This ties priority to the enum order, so reordering StateAnimationTypeE changes
            // which sign wins a slot.
            sign.Priority = (int)type;
            sign.isModIcon = false;

            // Types without a case, such as InLove, Highlighted and the button hints, keep the
            // defaults: upper slot, animator container, ordinal priority, no offset.
            switch (type)
            {
                case StateAnimationTypeE.Target:
                    {
                        sign.SignColor = Color.red;
                        // Target moves to the lower slot. With the lower default (0, -10) and this
                        // offset, it lands at (-1, -30).
                        sign.AliginPosType = AliginPositionE.Lower;
                        sign.PositionModification = new Vector2(-1f, -20f);
                        break;
                    }
                case StateAnimationTypeE.Attention2:
                    {
                        sign.AliginPosType = AliginPositionE.Lower;
                        break;
                    }
                case StateAnimationTypeE.Terrifying:
                    {
                        sign.PositionModification = new Vector2(-1f, 6f);
                        break;
                    }
                case StateAnimationTypeE.Siren:
                    {
                        sign.PositionModification = new Vector2(-5f, -25f);
                        // Only Siren turns on an emitter here; SignContainer enables the matching
                        // SirenEmmiter child.
                        sign.SignEmmiterType = SignEmmiterTypeE.Siren;
                        break;
                    }
                case StateAnimationTypeE.ShowSign:
                    {
                        sign.PositionModification = new Vector2(-1f, 8f);
                        // Priority 0 puts these person-icon signs ahead of any sign that keeps its
                        // ordinal priority in the upper slot.
                        sign.Priority = 0;
                        break;
                    }
                case StateAnimationTypeE.GuardSign:
                    {
                        sign.PositionModification = new Vector2(-1f, 8f);
                        sign.Priority = 0;
                        break;
                    }
                case StateAnimationTypeE.LightningSign:
                    {
                        sign.PositionModification = new Vector2(-1f, 8f);
                        sign.Priority = 0;
                        break;
                    }
                case StateAnimationTypeE.FoodSign:
                    {
                        sign.PositionModification = new Vector2(-1f, 8f);
                        sign.Priority = 0;
                        break;
                    }
                case StateAnimationTypeE.CarSign:
                    {
                        sign.PositionModification = new Vector2(-1f, 8f);
                        sign.Priority = 0;
                        break;
                    }
                case StateAnimationTypeE.Lovlely:
                    {
                        sign.PositionModification = new Vector2(-1f, 10f);
                        sign.Priority = 0;
                        break;
                    }
                case StateAnimationTypeE.GradeCommon:
                    {
                        sign.PositionModification = new Vector2(-1f, 7f);
                        // GradeCommon already has ordinal 0, so only the offset changes.
                        break;
                    }
                case StateAnimationTypeE.Drived:
                    {
                        sign.PositionModification = new Vector2(0, 10);
                        sign.Priority = 0;
                        break;
                    }
                case StateAnimationTypeE.Question:
                    {
                        sign.PositionModification = new Vector2(-1f, 10f);
                        break;
                    }
                case StateAnimationTypeE.LikeSign:
                    {
                        // The four float-pool types are excluded from both slots and played
                        // through the pool controller, so their position and priority are not used
                        // for slot selection.
                        sign.PositionModification = new Vector2(0f, -5f);
                        sign.SignContainerType = SignClipTypeE.FloatSignPool;
                        sign.Priority = 0;
                        break;
                    }
                case StateAnimationTypeE.DislikeSign:
                    {
                        sign.PositionModification = new Vector2(0f, -5f);
                        sign.SignContainerType = SignClipTypeE.FloatSignPool;
                        sign.Priority = 0;
                        break;
                    }
                case StateAnimationTypeE.CashSign:
                    {
                        sign.PositionModification = new Vector2(0f, -5f);
                        sign.SignContainerType = SignClipTypeE.FloatSignPool;
                        sign.Priority = 0;
                        break;
                    }
                case StateAnimationTypeE.FunStar:
                    {
                        sign.PositionModification = new Vector2(0f, -5f);
                        sign.SignContainerType = SignClipTypeE.FloatSignPool;
                        sign.Priority = 0;
                        break;
                    }
            }

            return sign;
        }

        /// <summary>
        /// Each member's ToString is used as the clip name for the animator or pool, and its
        /// ordinal is the default priority.
        /// </summary>
        public enum StateAnimationTypeE
        {
            GradeCommon,
            GradeBlue,
            GradeYellow,
            GradeRed,
            GradeVelvet,
            SprintBar,
            Handcuffs,
            Phone,
            SuspensionBar,
            WaterBubble,
            Stun,
            Poisoned,
            Achtung,
            Target,
            Attention,
            Attention2,
            StarsRolling,
            Question,
            Terrifying,
            Siren,
            InLove,
            Blind,
            Massacre,
            LikeSign,
            DislikeSign,
            CashSign,
            ShowSign, //Masks
            GuardSign, //Guard
            LightningSign, //Lightning 
            FoodSign, //Food
            CarSign, //Car
            Lovlely,
            Highlighted,
            Drived,
            FunStar,
            ModSign,
            Xbox_A,
            Xbox_B,
            Xbox_X,
            Xbox_Y,
            Xbox_LT,
            Xbox_RB,
            Xbox_LB,
            Keyboard_Backspace,
            Keyboard_E,
            Keyboard_Enter,
            Keyboard_F,
            Keyboard_Q,
            Keyboard_Shift,
            Keyboard_Space,
            Keyboard_R,
            Keyboard_F1
        }

        public enum AliginPositionE
        {
            Upper,
            Lower
        }

        public enum SignClipTypeE
        {
            AnimatorSign,
            SlicedSign,
            Textsign,
            FloatSignPool
        }

        public enum SignEmmiterTypeE
        {
            No,
            Siren,
            MaxSusp
        }
    }
}
