using Monosyne.Ext;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events.ExtraWinEvents;

namespace TelmeRia.Slot.ExtraWinsComponents
{
    /// <summary>
    /// Sends the big win when the machine has the big win enabled; the spin ends once the big
    /// win is done.
    /// </summary>
    public class BigWinComponent : BaseExtraWinComponent
    {
        public override void Run(Awaiter<bool> awaiter)
        {
            var winType = (_responseWrapper.SpinGameResponse?.winType ?? string.Empty).ParseValuedEnum(ExtraWinType.None);
            if (!MachineEnvironment.PluginFeatures.IsBigWinEnabled || !winType.IsBigWin())
                return;

            awaiter.AddRef();
            MachineEnvironment.EventAggregator.SendMessage(new BigWin(awaiter));
        }
    }
}
