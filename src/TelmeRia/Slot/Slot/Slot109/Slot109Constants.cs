namespace TelmeRia.Slot.Slot.Slot109
{
    /// <summary>
    /// Constants for Slot 109; the Zeus icon id differs between free spins and ordinary spins, so
    /// pick the id that matches the current mode.
    /// </summary>
    internal static class Slot109Constants
    {
        /// <summary>
        /// Scene and sound ids below are looked up by these exact strings, so renaming one breaks
        /// that lookup.
        /// </summary>
        public const string ZeusCycleId = "cycle";
        public const string BigZeusAppearSoundId = "light_reel";
        public const string NudgingEffectId = "nudging";

        /// <summary>
        /// Zeus icon id in Free Spins
        /// </summary>
        public const int FreeSpinsZeusId = 2;
        /// <summary>
        /// Zeus icon id in Ordinary Spins
        /// </summary>
        public const int OrdinarySpinsZeusId = 14;
        /// <summary>
        /// Main BigZeus reels count
        /// </summary>
        public const int ZeusAnimatedReelsCount = 3;
        /// <summary>
        /// Fading value for state animations
        /// </summary>
        public const float FadingValue = 0.3f;
        /// <summary>
        /// Acceleration time in milliseconds
        /// </summary>
        public const int AccelerationTime = 30;
        
        /// <summary>
        /// StickyZeusIconId
        /// </summary>
        public const int StickyZeusIconId = 15;
    }
}
