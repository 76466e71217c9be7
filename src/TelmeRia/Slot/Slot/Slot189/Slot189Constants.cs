namespace TelmeRia.Slot.Slot.Slot189
{
    /// <summary>
    /// Contains constants for Slot 189 game (Rakfortiger)
    /// </summary>
    internal static class Slot189Constants
    {
        /// <summary>
        /// Number of reels
        /// </summary>
        public const int ReelCount = 5;

        /// <summary>
        /// Line count for regular line
        /// </summary>
        public const int RegularLineCount = 4;

        /// <summary>
        /// Win lines count
        /// </summary>
        public const int WinLinesCount = 100;

        /// <summary>
        /// Zone id for regular slot
        /// </summary>
        public const int RegularSlotZone = 0;

        /// <summary>
        /// Zone id for respin slot
        /// </summary>
        public const int RespinSlotZone = 1;

        /// <summary>
        /// First added respin zone id
        /// </summary>
        public const int FirstAdditionalRespinZoneId = 2;

        /// <summary>
        /// Second added respin zone id
        /// </summary>
        public const int SecondAdditionalRespinZoneId = 3;

        /// <summary>
        /// All respin zone id
        /// </summary>
        public const int AllRespinZoneId = 4;

        /// <summary>
        /// Regular engine index
        /// </summary>
        public const int RegularEngineIndex = 0;

        /// <summary>
        /// First additional respin engine index
        /// </summary>
        public const int FirstAdditionalRespinEngineIndex = 6;

        /// <summary>
        /// Second additional respin engine index
        /// </summary>
        public const int SecondAdditionalRespinEngineIndex = 7;
    }
}
