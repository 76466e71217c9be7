/*
 * On a free-XP Big Win it sends a FreeDoubleXP message with the awaiter.
 */
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events.ExtraWinEvents;
using TelmeRia.Slot.ExtraWinsComponents;
using Monosyne.Ext;
using Slots.Common;

namespace TelmeRia.Shared.Slot.ExtraWinsComponents
{
    internal class FreeDoubleXpComponent : BaseExtraWinComponent
    {
        public override void Run(Awaiter<bool> awaiter)
        {
            // A missing response or win type becomes an empty string, which parses to the
            // ExtraWinType.None fallback.
            if (ExtraWinHelper.IsFreeXpBigWin(
                (_responseWrapper.SpinGameResponse?.winType ?? string.Empty).ParseValuedEnum(ExtraWinType.None)))
            {
                // The reference is added before the message is sent, so the awaiter is already
                // held when listeners receive it.
                awaiter.AddRef();
                MachineEnvironment.EventAggregator.SendMessage(new FreeDoubleXP(awaiter));
            }
        }
    }
}
