using TelmeRia.Shared.Slot.SlotCommon.Slot231.Config;

namespace TelmeRia.Slot.SlotCommon.Slot166
{
    /// <summary>
    /// One wheel of Slot166's progressive bonus (ProgressiveMiniGame166), in the shape of slot 231's wheels.
    /// </summary>
    public class WheelConfig : Slot231WheelConfig
    {
    }
}
