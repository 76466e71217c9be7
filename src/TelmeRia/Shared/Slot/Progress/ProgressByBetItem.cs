namespace TelmeRia.Shared.Slot.Progress
{
    /// <summary>
    /// The progress a spin response gives for one bet: its value out of its size.
    /// </summary>
    public class ProgressByBetItem
    {
        public double BetValue { get; set; }

        public int Value { get; set; }

        public int Size { get; set; }
    }
}
