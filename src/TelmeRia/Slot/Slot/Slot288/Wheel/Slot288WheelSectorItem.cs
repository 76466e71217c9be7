/*
 * Config entry tying a jackpot id and multiplier id to a wheel sector index.
 */
namespace TelmeRia.Slot.Slot.Slot288.Wheel
{
    public class Slot288WheelSectorItem
    {
        public int SectorIndex { get; set; }
        public int JackpotId { get; set; }
        public int MultiplierId { get; set; }
        public string State { get; set; }
    }
}
