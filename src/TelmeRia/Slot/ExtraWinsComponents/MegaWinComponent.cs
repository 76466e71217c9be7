using Monosyne.Ext;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events.ExtraWinEvents;

namespace TelmeRia.Slot.ExtraWinsComponents
{
    /// <summary>
    /// Sends the mega win (mega, epic or free-XP big win) when the machine has the mega win
    /// enabled; the spin ends once the mega win is done.
    /// </summary>
    public class MegaWinComponent : BaseExtraWinComponent
    {
        public override void Run(Awaiter<bool> awaiter)
        {
            var winType = (_responseWrapper.SpinGameResponse?.winType ?? string.Empty).ParseValuedEnum(ExtraWinType.None);
            if (!MachineEnvironment.PluginFeatures.IsMegaWinEnabled || !winType.IsMegaWin())
                return;

            awaiter.AddRef();
            MachineEnvironment.EventAggregator.SendMessage(new MegaWin(awaiter));
        }
    }
}
