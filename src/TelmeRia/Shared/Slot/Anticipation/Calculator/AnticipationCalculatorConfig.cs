namespace TelmeRia.Shared.Slot.Anticipation.Calculator
{
    /// <summary>
    /// When a calculator anticipates: IconCountLimit is the range of anticipated icons already
    /// landed, ReelIndexLimit the range of reels that may anticipate. Both bounds are inclusive.
    /// </summary>
    public class AnticipationCalculatorConfig
    {
        public Range IconCountLimit { get; set; }
        public Range ReelIndexLimit { get; set; }
    }
}
