/*
 * Wheel config that returns an empty array of coin multipliers.
 */
using TelmeRia.Slot.Slot.Slot134.Scatter;

namespace TelmeRia.Slot.Slot.Slot164.Scatter
{
    public class Slot164FakeWheelOfFortuneConfig : IWheelOfFortuneConfig
    {
        public float[] CoinsMultipliers => System.Array.Empty<float>();
    }
}
