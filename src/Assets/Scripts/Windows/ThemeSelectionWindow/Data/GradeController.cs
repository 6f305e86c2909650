/*
 * Turns grades into OpenGradeE numbers. The string overload takes an enum member name, for example
 * "Red" gives 4, and any other string falls back to Normal, which is 1. The GradeTypeE overload
 * maps A to Yellow (3), B to Green (2), and C or any other value to Normal (1).
 */
using System;
using Assets.Scripts.Windows.ThemeSelectionWindow;

namespace Assets.Scripts.Windows.ThemeSelectionWindow.Data
{
    public class GradeController
    {
        public enum GradeTypeE
        {
            A = 0,
            B = 1,
            C = 2
        }

        public enum OpenGradeE
        {        
            Normal=1,
            Green =2,
            Yellow=3,
            Red=4,
            Velvet=5
        }

        public GradeController()
        {
        }

        public static int GetGrade(string grade)
        {
            // IsDefined with a string matches member names only and is case-sensitive, so "red"
            // and "4" both give Normal.
            if (Enum.IsDefined(typeof(OpenGradeE), grade))
                return (int)(OpenGradeE) Enum.Parse(typeof(OpenGradeE), grade);

            return (int)OpenGradeE.Normal;
        }

        public static int GetGrade(GradeTypeE gradeType)
        {
            if (gradeType == GradeTypeE.A)
                return (int) OpenGradeE.Yellow;
            if (gradeType == GradeTypeE.B)
                return (int)OpenGradeE.Green;
            if (gradeType == GradeTypeE.C)
                return (int)OpenGradeE.Normal;

            return (int)OpenGradeE.Normal;
        }
    }
}
