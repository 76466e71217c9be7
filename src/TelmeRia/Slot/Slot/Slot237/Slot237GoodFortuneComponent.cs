/*
 * Reuses the Slot147 good-fortune component with the same probability and minimum win multiplier,
 * but never treats a spin as started by a jackpot.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot147;

namespace TelmeRia.Slot.Slot.Slot237
{
    internal class Slot237GoodFortuneComponent : Slot147GoodFortuneComponent
    {
        public Slot237GoodFortuneComponent(int probability, int minimalWinMultiplier)
            : base(probability, minimalWinMultiplier)
        {
        }

        protected override bool IsStartByJackpot(SpinResponse current)
        {
            return false;
        }
    }
}
