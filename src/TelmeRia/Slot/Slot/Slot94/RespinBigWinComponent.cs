/*
 * Runs the big-win presentation only when the win exceeds bet value × line count × 7. For example,
 * bet 1 on 20 lines needs more than 140; otherwise the base run is skipped.
 */
using TelmeRia.Core;
using TelmeRia.Slot.ExtraWinsComponents;

namespace TelmeRia.Slot.Slot.Slot94
{
    internal class RespinBigWinComponent : BigWinComponent
    {
        private const int MinWinFactor = 7;

        public override void Run(Awaiter<bool> awaiter)
        {
            var spinResult = _responseWrapper.SpinGameResponse.spinResult;
            if (spinResult.winAmount > spinResult.bet.value * spinResult.linesCount * MinWinFactor)
                base.Run(awaiter);
        }
    }
}
