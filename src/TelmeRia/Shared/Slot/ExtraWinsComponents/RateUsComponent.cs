using Monosyne.Ext;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events.ExtraWinEvents;
using TelmeRia.Slot.ExtraWinsComponents;

namespace TelmeRia.Shared.Slot.ExtraWinsComponents
{
    /// <summary>
    /// Sends RateUs at the end of the machine's first spin with a big, mega or super win, so that
    /// the player is asked to rate the game once per machine.
    /// </summary>
    public class RateUsComponent : BaseExtraWinComponent
    {
        private bool _isAsked;

        public override void Run(Awaiter<bool> awaiter)
        {
            var winType = (_responseWrapper.SpinGameResponse?.winType ?? string.Empty).ParseValuedEnum(ExtraWinType.None);
            if (_isAsked || !winType.IsBigWinOrMegaWin())
                return;

            _isAsked = true;
            MachineEnvironment.EventAggregator.SendMessage(new RateUs());
        }
    }
}
