using Assets.Scripts.Windows.ThemeSelectionWindow.Data;

namespace Assets.Scripts.Controllers.Game
{
    /// <summary>
    /// Turns the chosen theme, place and rent time into the balance values of BallanceData.
    /// </summary>
    public static class BallanceController
    {
        /// <summary>
        /// A positive compatibility is a good place, a negative one a bad place.
        /// </summary>
        public static void SetPlaceCompatibilityFunMult(float compatibility)
        {
            BallanceData.currentPlaceCompatibilityFunMult = compatibility > 0f ? BallanceData.goodPlaceFunMod
                : compatibility < 0f ? BallanceData.badPlaceFunMod : BallanceData.normalPlaceFunMod;
        }

        /// <summary>
        /// The rented time against the theme's time; 1 when the theme names no time.
        /// </summary>
        public static void SetCurrentTimeMult(int timeRent, ThemeData theme)
        {
            BallanceData.currentTimeMult = theme != null && theme.time > 0 ? timeRent / (float)theme.time : 1f;
        }

        public static float GetRoomCostToTimeMod(string gradeRoom, int timeRent)
        {
            return timeRent > 0 ? timeRent / (float)BallanceData.baseRentTime : 1f;
        }

        public static int GetPeopleOnPartyCount()
        {
            return CalculationController.InvitedPeopleCountMod;
        }
    }
}
