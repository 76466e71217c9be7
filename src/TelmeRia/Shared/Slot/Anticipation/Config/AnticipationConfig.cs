namespace TelmeRia.Shared.Slot.Anticipation.Config
{
    /// <summary>
    /// Reel timing while anticipating, as set in a game config; durations in milliseconds.
    /// </summary>
    public class AnticipationConfig : IAnticipationConfig
    {
        public int SpinSpeed { get; set; }
        public int Duration { get; set; }
        public int AccelerationDuration { get; set; }
    }
}
