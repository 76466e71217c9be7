namespace TelmeRia.Slot.Slot.Slot170
{
    /// <summary>
    /// Sound type for respin
    /// </summary>
    internal enum ReSpinSoundType : byte
    {
        /// <summary>
        /// Starting respin
        /// </summary>
        ReSpinStarting = 0,

        /// <summary>
        /// FastCash landing sound
        /// </summary>
        FastCashLanding = 1,

        /// <summary>
        /// QuickHit landing sound
        /// </summary>
        QuickHitLanding = 2
    }
}
