/*
 * Gives access to a single Slot263 wheel configuration object.
 */
using TelmeRia.Slot.Slot.Slot263.Wheel;

namespace TelmeRia.Slot.Slot.Slot263.Scatter
{
    public interface IWheelOfFortuneConfig
    {
        Slot263WheelConfig WheelOfFortuneConfig { get; }
    }
}
