/*
 * Two delays for the multiplier feature, before and after the change to bonus: 1000 and 3000 by
 * default.
 */
namespace TelmeRia.Slot.SlotCommon.Slot211
{
    public class Slot211MultiplierFeatureConfig
    {
        public int DelayBeforeChangeToBonus { get; set; } = 1000;
        
        public int DelayAfterChangeToBonus { get; set; } = 3000;
    }
}
