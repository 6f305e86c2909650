/*
 * Describes one position-override rule for an object. It names a screen dimension to test, a
 * comparison, and a target size taken from a preset or a custom value. It also holds the X and/or
 * Y to apply when the test passes. Each rule tests only the dimension chosen by Override, and the
 * check for the other dimension always returns false. GetTitle builds a short text label for the
 * rule.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Core.AlignManager
{
    [Serializable]
    public class ObjectPositionData
    {
        public enum WidthType
        {
            Custom=0,
            x480 = 1,
            x800 = 2,
            x960 = 3,
            x1024 = 4,
            x1280 = 5,
            x1920 = 6
        }

        public enum HeightType
        {
            Custom=0,
            x320=1,
            x480 = 2,
            x600 = 3,
            x640 = 4,
            x768 = 5,
            x800 = 6,
            x1536 = 7
        }

        public enum OverrideType
        {
            Width,
            Height
        }

        public enum CompareType
        {
            Less = 0,
            More = 1,
            Equals = 2
        }

        /// <summary>
        /// Tolerance in pixels for the Equals comparison, applied on both sides inclusively.
        /// </summary>
        private const int DELTA = 5;

        public bool IsActive = true;
        public bool IsFold = true;
        /// <summary>
        /// When set, ObjectPositionScript moves the world position instead of the local one, and
        /// treats NewX and NewY as offsets from the display's minimum corner.
        /// </summary>
        public bool IsGlobal;
        public bool IsNewX;
        public bool IsNewY;

        public float NewX;
        public float NewY;

        public OverrideType Override;
        public CompareType Compare = CompareType.Equals;

        public WidthType Width;
        public HeightType Height;

        public float CustomWidth;
        public float CustomHeight;

        /// <summary>
        /// Sort key. ObjectPositionScript applies rules in ascending OrderNum, so a later matching
        /// rule overrides an earlier one.
        /// </summary>
        public int OrderNum;

        /// <summary>
        /// Maps the preset to its pixel width. Custom, or any value not listed, falls back to
        /// CustomWidth.
        /// </summary>
        public float GetWidthValue()
        {
            if (Width == WidthType.x480)
            {
                return 480f;
            }
            if (Width == WidthType.x800)
            {
                return 800f;
            }
            if (Width == WidthType.x960)
            {
                return 960;
            }
            if (Width == WidthType.x1024)
            {
                return 1024;
            }
            if (Width == WidthType.x1280)
            {
                return 1280;
            }
            if (Width == WidthType.x1920)
            {
                return 1920;
            }
            return CustomWidth;
        }

        public float GetHeightValue()
        {
            if (Height == HeightType.x320)
            {
                return 320;
            }
            if (Height == HeightType.x480)
            {
                return 480;
            }
            if (Height == HeightType.x600)
            {
                return 600;
            }
            if (Height == HeightType.x640)
            {
                return 640;
            }
            if (Height == HeightType.x768)
            {
                return 768;
            }
            if (Height == HeightType.x800)
            {
                return 800;
            }
            if (Height == HeightType.x1536)
            {
                return 1536;
            }
            return CustomHeight;
        }

        public bool IsEqualsWidth(float value)
        {
            if (Override != OverrideType.Width)
            {
                return false;
            }
            var val = GetWidthValue();
            if (Compare == CompareType.Less)
            {
                // Less means the screen is smaller than the rule's size. With x800, a width of 799
                // matches and 800 does not.
                return val > value; 
            }
            if (Compare == CompareType.More)
            {
                // More is the mirror case: the screen must be strictly larger than the rule's
                // size.
                return val < value;
            }
            // Equals accepts a band of DELTA on either side. For x800, any width from 795 to 805
            // inclusive matches.
            return (value >= (val - DELTA)) && (value <= (val + DELTA));
        }

        /// <summary>
        /// Same tests as IsEqualsWidth, but against the height preset. It returns false unless
        /// Override is Height.
        /// </summary>
        public bool IsEqualsHeight(float value)
        {
            if (Override != OverrideType.Height)
            {
                return false;
            }
            var val = GetHeightValue();
            if (Compare == CompareType.Less)
            {
                return val > value;
            }
            if (Compare == CompareType.More)
            {
                return val < value;
            }

            return (value >= (val - DELTA)) && (value <= (val + DELTA));
        }

        /// <summary>
        /// Example: Override Width, Compare Less and Width x1024 give "Width &lt; x1024". With
        /// Width Custom and CustomWidth 1000 it gives "Width &lt; 1000", so presets appear by their
        /// enum names.
        /// </summary>
        public string GetTitle()
        {
            var title = Override.ToString();
            if (Compare == CompareType.Equals)
            {
                title += " = ";
            }
            if (Compare == CompareType.Less)
            {
                title += " < ";
            }
            if (Compare == CompareType.More)
            {
                title += " > ";
            }
            if (Override == OverrideType.Width)
            {
                if (Width == WidthType.Custom)
                {
                    title += CustomWidth;
                }
                else
                {
                    title += Width.ToString();
                }
            }
            else
            {
                if (Height == HeightType.Custom)
                {
                    title += CustomHeight;
                }
                else
                {
                    title += Height.ToString();
                }

            }
            return title;
        }
    }
}
