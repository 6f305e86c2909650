/*
 * Holds one leaderboard person's behaviour and grade, plus five two-element integer arrays named
 * by colour.
 */
namespace Assets.Scripts.Windows.MobileTabletWindow
{
    public class TopPersonData
    {
        public MobileTabletLeader.PersonTopBehE PersonTopBeh;
        public MobileTabletLeader.TopGradeTypeE TopGradeType;
        public int[] Common = new int[2];
        public int[] Blue = new int[2];
        public int[] Yellow = new int[2];
        public int[] Red = new int[2];
        public int[] Velvet = new int[2];
    }
}
