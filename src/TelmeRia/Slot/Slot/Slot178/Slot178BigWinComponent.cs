using TelmeRia.Core;
using TelmeRia.Slot.ExtraWinsComponents;

namespace TelmeRia.Slot.Slot.Slot178
{
    /// <summary>
    /// The big win of slot 178: not shown on a spin with a scatter, whose Mighty Cash popup shows the win, as
    /// Slot178MegaWinComponent.
    /// </summary>
    internal class Slot178BigWinComponent : BigWinComponent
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
