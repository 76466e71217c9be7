namespace TelmeRia.Slot.Slot.Slot135
{
    /// <summary>
    /// Contains constants for Slot 135 game (HookIt)
    /// </summary>
    internal static class Slot135Constants
    {
        /// <summary>
        /// Reel index for expanded wild
        /// </summary>
        public const int ExpandedWildReel = 2;

        /// <summary>
        /// Icon position for expanded wild
        /// </summary>
        public const int ExpandedWildPosition = 1;

        /// <summary>
        /// Reels for substitute
        /// </summary>
        public const int ExpandedWildLineForSubstitute = 2;

        /// <summary>
        /// Def icon id for expanded wilds
        /// </summary>
        public const int ExpandedWildIconId = 15;

        /// <summary>
        /// Respin icon id for expanded wilds
        /// </summary>
        public const int ExpandedWildRespinIconId = 16;

        /// <summary>
        /// Wild icon id
        /// </summary>
        public const int WildIconId = 2;

        /// <summary>
        /// Wild anim id
        /// </summary>
        public const int WildAnimId = 33;

        /// <summary>
        /// Fake wild icon id
        /// </summary>
        public const int FakeWildIconId = 14;

        /// <summary>
        /// Max wilds on reel
        /// </summary>
        public const int MaxWildPerReel = 1;

        /// <summary>
        /// First icon index for subtitute
        /// </summary>
        public const int MinIconsIdForSubstitute = 19;

        /// <summary>
        /// Last icon index for subtitute
        /// </summary>
        public const int MaxIconsIdForSubstitute = 28;

        /// <summary>
        /// Difference between respin and ordinary icon index
        /// </summary>
        public const int DifferenceWithSubstituteAndOrdinary = 16;

        /// <summary>
        /// Peter Pan response id
        /// </summary>
        public const int PeterPanBigIconId = 32;

        /// <summary>
        /// Progression response id
        /// </summary>
        public const int ProgressionIconId = 13;

        /// <summary>
        /// Progression response id for substitute
        /// </summary>
        public const int ProgressionSubstituteIconId = 17;
    }
}
