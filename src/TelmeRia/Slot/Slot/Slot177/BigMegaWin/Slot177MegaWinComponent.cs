using TelmeRia.Core;
using TelmeRia.Slot.ExtraWinsComponents;

namespace TelmeRia.Slot.Slot.Slot177.BigMegaWin
{
    /// <summary>
    /// The mega win of slot 177 (and of 188 and 197): not shown on a spin with a scatter, as the big win.
    /// </summary>
    internal class Slot177MegaWinComponent : MegaWinComponent
    {
        public Slot177MegaWinComponent() : base(null)
        {
        }

        public override void Run(Awaiter<bool> awaiter)
        {
            if (!_responseWrapper.SpinGameResponse.spinResult.scatter)
            {
                base.Run(awaiter);
            }
        }
    }
}
