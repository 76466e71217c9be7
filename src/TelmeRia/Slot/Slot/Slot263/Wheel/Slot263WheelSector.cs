/*
 * Holds a wheel sector's Id and the Value used to match prizes.
 */
namespace TelmeRia.Slot.Slot.Slot263.Wheel
{
    public class Slot263WheelSector
    {
        public int Id { get; set; }
        public int Value { get; set; }
    }
}
