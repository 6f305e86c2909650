namespace Assets.Scripts.Controllers.Game
{
    /// <summary>
    /// Balance values of the current party: the fun multiplier picked from the theme and place
    /// compatibility, and the rent time against the theme's own time.
    /// </summary>
    public static class BallanceData
    {
        public const float goodPlaceFunMod = 1.2f;
        public const float normalPlaceFunMod = 1f;
        public const float badPlaceFunMod = 0.8f;
        public const int baseRentTime = 1;

        public static float currentPlaceCompatibilityFunMult = normalPlaceFunMod;
        public static float currentTimeMult = 1f;
    }
}
