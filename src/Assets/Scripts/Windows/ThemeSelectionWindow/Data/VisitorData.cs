/*
 * VisitorData names one visitor by face, grade and theme id; VisitorsData pairs an id with a list
 * of names.
 */
namespace Assets.Scripts.Windows.ThemeSelectionWindow.Data
{
    public class VisitorData
    {
        public string face;

        public PeopleGradeE grade = 0;
        public int themeId = 0;

        public VisitorData(string face, PeopleGradeE grade, int themeId=0)
        {
            this.face = face;

            this.grade = grade;
            this.themeId = themeId;
        }

        /// <summary>
        /// Copies face and grade only; themeId takes the constructor default of 0.
        /// </summary>
        public static VisitorData Clone(VisitorData data)
        {
            return new VisitorData(data.face,data.grade);
        }
    }

    public class VisitorsData
    {
        public int id;
        public string[] namelist;
    }
}
