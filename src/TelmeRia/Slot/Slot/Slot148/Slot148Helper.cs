/*
 * Reports whether a free-spin mode id is the multiplier mode, whose constant value is 2.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Slot.Slot142;

namespace TelmeRia.Slot.Slot.Slot148
{
    public class Slot148Helper
    {
        public static bool IsMultipliersFreeSpins(int freeSpinModeId)
        {
            return Slot148Constants.MultiplierFreeSpins == freeSpinModeId;
        }
    }
}
