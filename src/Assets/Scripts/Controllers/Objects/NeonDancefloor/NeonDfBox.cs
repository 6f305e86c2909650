/*
 * Keeps a static 7x7 grid of dance-floor box objects and paints them from LightEn values. Init
 * must run first: it stores the floor root, looks up each child named Box{i}_{j} and its
 * tk2dSprite, then clears every box to the None colour. ShowPattern paints a whole 7x7 frame, such
 * as one from NeonDfAnim, while SetAllBoxColor, Clear and TurnOff fill the floor with a single
 * value. SwitchColors returns a hue-shifted copy of a frame and does not touch the boxes.
 */
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.SpriteManager;
using UnityEngine;

namespace Assets.Scripts.Controllers.Objects.NeonDancefloor
{
    public class NeonDfBox
    {
        /// <summary>
        /// Values are grouped by tens: the tens digit picks the hue and the units digit the
        /// variant. SwitchColors relies on this to move between hues by adding multiples of 10.
        /// </summary>
        public enum LightEn
        {
            None = 0,
            
            White = 10,
            White25 = 11,
            White50 = 12,
            White75 = 13,
            
            Pink = 20,
            Pink25 = 21,
            Pink50 = 22,
            Pink75 = 23,
            
            Green = 30,
            Green25 = 31,
            Green50 = 32,
            Green75 = 33,
            
            Blue = 40,
            Blue25 = 41,
            Blue50 = 42,
            Blue75 = 43,
            
            Black = 50,
            Black25 = 51,
            Black50 = 52,
            Black75 = 53
        }

        /// <summary>
        /// Colour shown for LightEn.None, the idle look of a box that Clear and Init apply.
        /// </summary>
        private static readonly Color32 None = new Color32(41, 74, 107, 255);

        private static readonly Color32 White = new Color32(238, 244, 248, 255);
        /// <summary>
        /// The 25, 50 and 75 variants keep one RGB per hue and set alpha to 64, 128 and 192 out of
        /// 255, roughly a quarter, a half and three quarters.
        /// </summary>
        private static readonly Color32 White25 = new Color32(255, 255, 255, 64);
        private static readonly Color32 White50 = new Color32(255, 255, 255, 128);
        private static readonly Color32 White75 = new Color32(255, 255, 255, 192);

        private static readonly Color32 Pink = new Color32(218, 137, 248, 255);
        private static readonly Color32 Pink25 = new Color32(201, 128, 216, 64);
        private static readonly Color32 Pink50 = new Color32(201, 128, 216, 128);
        private static readonly Color32 Pink75 = new Color32(201, 128, 216, 192);

        private static readonly Color32 Green = new Color32(104, 249, 205, 255);
        private static readonly Color32 Green25 = new Color32(88, 250, 198, 64);
        private static readonly Color32 Green50 = new Color32(88, 250, 198, 128);
        private static readonly Color32 Green75 = new Color32(88, 250, 198, 192);

        private static readonly Color32 Blue = new Color32(8, 217, 242, 255);
        private static readonly Color32 Blue25 = new Color32(30, 167, 244, 64);
        private static readonly Color32 Blue50 = new Color32(30, 167, 244, 128);
        private static readonly Color32 Blue75 = new Color32(30, 167, 244, 192);

        private static readonly Color32 Black = new Color32(15, 15, 30, 255);

        private const int FloorWidth = 7;
        private const int FloorHeigth = 7;
        /// <summary>
        /// Static state shared by every caller. Only one floor is held at a time, and each Init
        /// call replaces it.
        /// </summary>
        private static readonly GameObject[,] Floor = new GameObject[FloorWidth, FloorHeigth];
        private static readonly tk2dSprite[,] FloorSp = new tk2dSprite[FloorWidth, FloorHeigth];
        /// <summary>
        /// Distance between hue groups in LightEn, used by SwitchColors.
        /// </summary>
        private const int Shift = 10;

        private static GameObject _dancefloor;

        public static void Init(GameObject df)
        {
            _dancefloor = df;

            for (var i = 0; i < FloorWidth; i++)
            {
                for (var j = 0; j < FloorHeigth; j++)
                {
                    // The box names encode row and column, so the child Box2_5 fills Floor[2, 5].
                    Floor[i, j] = GOManager.GetChildByName(_dancefloor, "Box" + i + "_" + j);
                    FloorSp[i, j] = Floor[i, j].GetComponent<tk2dSprite>();
                }
            }
            Clear();
        }

        public static void SetAllBoxColor(LightEn light)
        {
            for (var i = 0; i < FloorWidth; i++)
            {
                for (var j = 0; j < FloorHeigth; j++)
                {
                    SetBoxColor(i, j, light);
                }
            }
        }
        /// <summary>
        /// Maps a LightEn value to its Color32 and applies it through SpriteManager.SetColor to the
        /// box object at row r, column c.
        /// </summary>
        private static void SetBoxColor(int r, int c, LightEn light)
        {
            switch (light)
            {
                case LightEn.None:
                    SpriteManager.SetColor(Floor[r, c], None);
                    break;
                case LightEn.White:
                    SpriteManager.SetColor(Floor[r, c], White);
                    break;
                case LightEn.White25:
                    SpriteManager.SetColor(Floor[r, c], White25);
                    break;
                case LightEn.White50:
                    SpriteManager.SetColor(Floor[r, c], White50);
                    break;
                case LightEn.White75:
                    SpriteManager.SetColor(Floor[r, c], White75);
                    break;
                case LightEn.Pink:
                    SpriteManager.SetColor(Floor[r, c], Pink);
                    break;
                case LightEn.Pink25:
                    SpriteManager.SetColor(Floor[r, c], Pink25);
                    break;
                case LightEn.Pink50:
                    SpriteManager.SetColor(Floor[r, c], Pink50);
                    break;
                case LightEn.Pink75:
                    SpriteManager.SetColor(Floor[r, c], Pink75);
                    break;
                case LightEn.Green:
                    SpriteManager.SetColor(Floor[r, c], Green);
                    break;
                case LightEn.Green25:
                    SpriteManager.SetColor(Floor[r, c], Green25);
                    break;
                case LightEn.Green50:
                    SpriteManager.SetColor(Floor[r, c], Green50);
                    break;
                case LightEn.Green75:
                    SpriteManager.SetColor(Floor[r, c], Green75);
                    break;
                case LightEn.Blue:
                    SpriteManager.SetColor(Floor[r, c], Blue);
                    break;
                case LightEn.Blue25:
                    SpriteManager.SetColor(Floor[r, c], Blue25);
                    break;
                case LightEn.Blue50:
                    SpriteManager.SetColor(Floor[r, c], Blue50);
                    break;
                case LightEn.Blue75:
                    SpriteManager.SetColor(Floor[r, c], Blue75);
                    break;
                case LightEn.Black:
                    SpriteManager.SetColor(Floor[r, c], Black);
                    break;
            }
        }

        public static void Clear()
        {
            SetAllBoxColor(LightEn.None);
        }
        public static void TurnOff()
        {
            SetAllBoxColor(LightEn.Black);
        }

        /// <summary>
        /// Cell [r, c] of the pattern goes to box r_c, so the pattern must be at least 7 by 7.
        /// </summary>
        public static void ShowPattern(LightEn[,] boxes)
        {
            for (var r = 0; r < FloorWidth; r++)
            {
                for (var c = 0; c < FloorHeigth; c++)
                {
                    SetBoxColor(r, c, boxes[r, c]);
                }
            }
        }

        /// <summary>
        /// Example: Blue50 (42) with shiftStep 1 becomes 52, which is above 43, so 40 is taken off
        /// to give 12, White50. Pink25 (21) with shiftStep 1 becomes 31, Green25. The variant digit
        /// stays fixed while the hue steps through White, Pink, Green and Blue, then wraps back to
        /// White. None cells stay None because clr stays 0 and skips both loops.
        /// </summary>
        public static LightEn[,] SwitchColors(LightEn[,] frame, int shiftStep)
        {
            var newFrame = new LightEn[FloorWidth, FloorHeigth];

            for (var i = 0; i < FloorWidth; i++)
            {
                for (var j = 0; j < FloorHeigth; j++)
                {
                    var clr = 0;
                    if (frame[i, j] != LightEn.None)
                    {
                        clr = (int) frame[i, j] + (shiftStep * Shift);

                        // Values above 43, the last Blue variant, wrap down by four hue groups.
                        while (clr > 43)
                        {
                            clr -= 40;
                        }

                        // Results pushed below the White group are raised one group at a time
                        // until they reach it.
                        while (clr < Shift)
                        {
                            clr += Shift;
                        }
                    }

                    newFrame[i, j] = (LightEn) clr;
                }
            }

            return newFrame;
        }

        /// <summary>
        /// Lists the box objects of the static floor row by row; no per-instance state is involved.
        /// </summary>
        public override string ToString()
        {
            var res = "{ ";
            for (var i = 0; i < FloorWidth; i++)
            {
                res += "( ";
                for (var j = 0; j < FloorHeigth; j++)
                {
                    res += Floor[i, j] + " ";
                }
                res += " ) ";
            }
            res += " }";
            return res;
        }
    }
}
