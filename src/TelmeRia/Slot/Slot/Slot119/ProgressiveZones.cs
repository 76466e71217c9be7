namespace TelmeRia.Slot.Slot.Slot119
{
    /// <summary>
    /// Progressive zones for Sad Big Money game
    /// </summary>
    internal struct ProgressiveZones
    {
        /// <summary>
        /// Free spins started part
        /// </summary>
        public const int FreeSpinsStartZoneId = 0;
        /// <summary>
        /// Part when first feature slot is disabled
        /// </summary>
        public const int FirstDisabledSlotZoneId = 1;
        /// <summary>
        /// Part when second feature slot is disabled
        /// </summary>
        public const int SecondDisabledSlotZoneId = 2;
        /// <summary>
        /// All slots are opened 
        /// </summary>
        public const int AllSlotsOpenedZoneId = 3;
        /// <summary>
        /// End of free spins
        /// </summary>
        public const int EndOfProgressZoneId = 4;
    }
}
