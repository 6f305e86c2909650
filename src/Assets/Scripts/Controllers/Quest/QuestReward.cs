using System;

namespace Assets.Scripts.Controllers.Quest
{
    /// <summary>
    /// A reward waiting to be claimed: Value is a cash amount, a fan count, or the id of the
    /// room, theme or person to open.
    /// </summary>
    [Serializable]
    public class QuestReward
    {
        public enum RewardType
        {
            CashCnt, PersonToOpen, RoomToOpen, ThemeToOpen,
            FansClosed, FansBlue, FansCommon, FansYellow, FansRed, FansVelvet
        }

        public int Value;
        public string IdKey;
        public RewardType Type;

        /// <summary>
        /// The colour of the fans' grade ("FansRed" gives Red); other rewards give Common.
        /// </summary>
        public static CalendarDay.ColorE ConvertColorToDaysE(RewardType type)
        {
            var name = type.ToString();
            if (!name.StartsWith("Fans"))
                return CalendarDay.ColorE.Common;
            return (CalendarDay.ColorE)Enum.Parse(typeof(CalendarDay.ColorE), name.Substring(4));
        }
    }
}
