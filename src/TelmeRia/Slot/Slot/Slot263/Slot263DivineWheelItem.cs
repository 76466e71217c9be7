namespace TelmeRia.Slot.Slot.Slot263
{
    /// <summary>
    /// The divine wheel prize of a spin: the outer wheel sector it landed on and the prize value,
    /// which the inner wheel shows.
    /// </summary>
    public class Slot263DivineWheelItem
    {
        public int PrizeId { get; set; }

        public double Value { get; set; }
    }
}
