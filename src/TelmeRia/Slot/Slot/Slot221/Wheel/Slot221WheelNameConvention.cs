/*
 * Fixed scene names: the wheel node is "wheel", the sector pattern is "item_0", and the sector
 * text and win state names are empty.
 */
using TelmeRia.Slot.Wheel;

namespace TelmeRia.Slot.Slot.Slot221.Wheel
{
    public class Slot221WheelNameConvention : IWheelNameConvention
    {
        public string WheelName => "wheel";
        public string WheelSectorPattern => "item_0";
        public string WheelSectorTextName => string.Empty;
        public string WheelSectorWinStateName => string.Empty;
    }
}
