namespace TelmeRia.Slot.Slot.Slot179
{
    /// <summary>
    /// Contains constants for Slot 179 game (Rapunzel2)
    /// </summary>
    public static class Slot179Constants
    {
        /// <summary>
        /// Line count
        /// </summary>
        public const int LineCount = 3;

        /// <summary>
        /// Number of reels
        /// </summary>
        public const int ReelCount = 5;

        /// <summary>
        /// Win lines count
        /// </summary>
        public const int WinLinesCount = 40;

        /// <summary>
        /// Regular engine index
        /// </summary>
        public const int RegularEngineIndex = 0;

        /// <summary>
        /// SCATTER_ICON_ID
        /// </summary>
        public const int ScatterIconId = 1;

        /// <summary>
        /// ScatterReTriggerIconId
        /// </summary>
        public const int ScatterReTriggerIconId = 31;
    }
}
