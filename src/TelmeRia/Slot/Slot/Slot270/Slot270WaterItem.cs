namespace TelmeRia.Slot.Slot.Slot270
{
    /// <summary>
    /// Holds the prize value shown on a watermark icon.
    /// </summary>
    public class Slot270WaterItem
    {
        public int Value { get; }

        public Slot270WaterItem(int v)
        {
            Value = v;
        }
    }
}
