/*
 * Plain record for a room: its place, size, cost, unlock data, entry-fee range and steps, and
 * electricity and energy limits and speeds.
 */
namespace Assets.Scripts.Windows.ThemeSelectionWindow.Data
{
    public class RoomData
    {
        public int id;
        public string name;
        public int place_id;
        public int square;
        public int cost;
        public string icon;
        /// <summary>
        /// dayType is typed with CalendarDay.ColorE here, unlike ThemeData, which keeps its dayType
        /// as a string.
        /// </summary>
        public CalendarDay.ColorE dayType;
        public string grade;
        public bool enable;
        public string preview;
        public int openLevel;
        public int maxopen;
        public int entry_fee_min;

        public int entry_fee_max;

        public int entry_fee_steps;
        public int max_electricity;
        public int energy_max;
        public int energy_recharge_speed;
        public int energy_overheat_speed;
        public string sound;
    }
}
