/*
 * Runs the mega-win presentation only when the win exceeds bet value × line count × 12. For
 * example, bet 1 on 20 lines needs more than 240; otherwise the base run is skipped.
 */
using TelmeRia.Core;
using TelmeRia.Slot.ExtraWinsComponents;

namespace TelmeRia.Slot.Slot.Slot94
{
    internal class RespinMegaWinComponent : MegaWinComponent
    {
        private const int MinWinFactor = 12;

        public override void Run(Awaiter<bool> awaiter)
        {
            var spinResult = _responseWrapper.SpinGameResponse.spinResult;
            if (spinResult.winAmount > spinResult.bet.value * spinResult.linesCount * MinWinFactor)
                base.Run(awaiter);
        }
    }
}
