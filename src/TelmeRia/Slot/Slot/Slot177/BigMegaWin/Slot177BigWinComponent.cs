using TelmeRia.Core;
using TelmeRia.Slot.ExtraWinsComponents;

namespace TelmeRia.Slot.Slot.Slot177.BigMegaWin
{
    /// <summary>
    /// The big win of slot 177 (and of 188 and 197, which reuse it): not shown on a spin with a scatter, whose
    /// wheel popup shows the win, as the sibling Slot178MegaWinComponent does.
    /// </summary>
    internal class Slot177BigWinComponent : BigWinComponent
    {
        public override void Run(Awaiter<bool> awaiter)
        {
            if (!_responseWrapper.SpinGameResponse.spinResult.scatter)
            {
                base.Run(awaiter);
            }
        }
    }
}
