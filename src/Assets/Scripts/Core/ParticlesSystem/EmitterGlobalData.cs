namespace Assets.Scripts.Core.ParticlesSystem
{
    /// <summary>
    /// Settings shared by every emitter at once.
    /// </summary>
    public static class EmitterGlobalData
    {
        /// <summary>
        /// One switch for all emitters together.
        /// </summary>
        public static bool FreezeEmmiter;
        /// <summary>
        /// Static variable that can control the update speed for all emmiters
        /// </summary>
        public static float TimeLapse = 1f;
    }
}
