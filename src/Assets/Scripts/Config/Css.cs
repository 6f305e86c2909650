/*
 * Groups fixed UI colors and inline color-code strings, and maps an item grade name to its Color
 * or code string. Both grade lookups compare the lower-cased grade against five names and fall
 * back to the poor grade for anything else. GetLevelColor picks between two colors by a flag.
 */
using UnityEngine;

namespace Assets.Scripts.Config
{
    public class Css
    {
        public static readonly Color GRADE_POOR = new Color32(0xFF, 0xFF, 0xFF, 0xFF);
        public static readonly Color GRADE_UNCOMON = new Color32(0x25, 0xDE, 0xFF, 0xFF);
        public static readonly Color GRADE_RARE = new Color32(0xE2, 0xB3, 0xFF, 0xFF);
        public static readonly Color GRADE_ARTEFACT = new Color32(0xFE, 0x34, 0x34, 0xFF);
        public static readonly Color GRADE_LEGEND = new Color32(0xFC, 0xFF, 0x25, 0xFF);

        /// <summary>
        /// String codes kept alongside the Color fields; GetFontByItemGrade returns these for the
        /// same five grade names.
        /// </summary>
        public static readonly string GRADE_FONT_POOR = "^CFFFFFFFF";
        public static readonly string GRADE_FONT_UNCOMON = "^C25deffff";
        public static readonly string GRADE_FONT_RARE = "^Ce2b3ffff";
        public static readonly string GRADE_FONT_ARTEFACT = "^Cfe3434ff";
        public static readonly string GRADE_FONT_LEGEND = "^Cfcff25ff";

        public static readonly Color NO_LEVEL = new Color32(0xFF, 0x26, 0x26, 0xFF);
        public static readonly Color YES_LEVEL = new Color32(0xF8, 0xFF, 0x32, 0xFF);

        public static readonly Color GOLD = new Color32(0xF3, 0xCE, 0x66, 0xFF);
        public static readonly Color NO_GOLD = new Color32(0xFF, 0x26, 0x26, 0xFF);

        public static readonly Color DONATE = new Color32(0x45, 0xD8, 0x87, 0xFF);
        public static readonly Color NO_DONATE = new Color32(0xFF, 0x26, 0x26, 0xFF);

        public static readonly string WHITE_TEXT = "^CFFFFFFFF";
        public static readonly string GOLD_TEXT = "^CFFD200FF";

        public static readonly Color GOLD_COLOR = new Color32(0xFF, 0xD2, 0, 0xFF);
        public static readonly Color WHITE_COLOR = new Color32(0xFF, 0xFF, 0xFF, 0xFF);

        public static readonly string GREEN_TEXT = "^C3BFF00FF";

        public static readonly string GREEY_TEXT = "^C656565FF";

        /// <summary>
        /// Matching ignores case, e.g. "Rare" becomes "rare" and returns GRADE_RARE. An
        /// unrecognised name such as "epic" returns GRADE_POOR, and a null grade throws at ToLower.
        /// </summary>
        public static Color GetColorByItemGrade(string grade)
        {
            grade = grade.ToLower();
            if (grade == "poor")
                return GRADE_POOR;
            if (grade == "uncommon")
                return GRADE_UNCOMON;
            if (grade == "rare")
                return GRADE_RARE;
            if (grade == "artefact")
                return GRADE_ARTEFACT;
            if (grade == "legend")
                return GRADE_LEGEND;
            return GRADE_POOR;
        }

        /// <summary>
        /// Uses the same matching and fallback as GetColorByItemGrade, but returns the string code
        /// instead of a Color.
        /// </summary>
        public static string GetFontByItemGrade(string grade)
        {
            grade = grade.ToLower();
            if (grade == "poor")
                return GRADE_FONT_POOR;
            if (grade == "uncommon")
                return GRADE_FONT_UNCOMON;
            if (grade == "rare")
                return GRADE_FONT_RARE;
            if (grade == "artefact")
                return GRADE_FONT_ARTEFACT;
            if (grade == "legend")
                return GRADE_FONT_LEGEND;
            return GRADE_FONT_POOR;
        }

        /// <summary>
        /// True gives YES_LEVEL; false gives NO_LEVEL.
        /// </summary>
        public static Color GetLevelColor(bool value)
        {
            return value ? YES_LEVEL : NO_LEVEL;
        }
    }
}
