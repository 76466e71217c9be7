using TelmeRia.Core;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.ExtraWinsComponents
{
    /// <summary>
    /// Base of the components that show an extra win (big, mega, free double XP) at the end of a
    /// spin: Run reads the spin's answer from the response wrapper and holds the spin's end with
    /// the awaiter while its popup is shown.
    /// </summary>
    public abstract class BaseExtraWinComponent : SlotComponent, IRunnerComponent
    {
        protected ResponseWrapper _responseWrapper;

        public override void Load(LoadContext context)
        {
            base.Load(context);
            _responseWrapper = context.ResponseWrapper;
        }

        public abstract void Run(Awaiter<bool> awaiter);
    }
}
