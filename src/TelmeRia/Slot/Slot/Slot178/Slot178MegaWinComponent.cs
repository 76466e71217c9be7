using TelmeRia.Core;
using TelmeRia.Slot.ExtraWinsComponents;

namespace TelmeRia.Slot.Slot.Slot178
{
    /// <summary>
    /// Slot178MegaWinComponent
    /// </summary>
    internal class Slot178MegaWinComponent : MegaWinComponent
    {
        public Slot178MegaWinComponent() : base(null)
        {
        }

        /// <summary>
        /// The popup is skipped on any spin whose result has a scatter; the awaiter is then left to
        /// the caller.
        /// </summary>
        public override void Run(Awaiter<bool> awaiter)
        {
            // on scatter symbols on the reels the Mega Win popup always appears over
            // the Mighty Cash popup
            // so we should disable popup to appear over another one.
            if (!_responseWrapper.SpinGameResponse.spinResult.scatter)
            {
                base.Run(awaiter);
            }
        }
    }
}
