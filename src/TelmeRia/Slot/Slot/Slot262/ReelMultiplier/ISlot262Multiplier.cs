/*
 * One multiplier display: sets the value, updates state against a maximum allowed reel, and yields
 * free spin, respin and reset animations.
 */
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot262.ReelMultiplier
{
    internal interface ISlot262Multiplier
    {
        void SetMultiplier(int multiplier);
        void UpdateState(int maxAllowedReel);
        AbstractIntervalAction GetFreeSpinsMultiplierAnimation(int line);
        AbstractIntervalAction GetReSpinsMultiplierAnimation();
        AbstractIntervalAction GetMultiplierResetAnimation();
    }
}
