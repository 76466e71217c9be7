using Monosyne.Ext;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events.ExtraWinEvents;

namespace TelmeRia.Slot.ExtraWinsComponents
{
    /// <summary>
    /// Sends the big win at the end of a spin when the machine has the big win enabled; the spin
    /// ends once the big win is done. A machine's locker, when it has one, holds the big win back
    /// while it locks big and mega wins.
    /// </summary>
    public class BigWinComponent : BaseExtraWinComponent
    {
        private readonly IBigMegaWinLocker _locker;

        public BigWinComponent(IBigMegaWinLocker locker = null)
        {
            _locker = locker;
        }

        public override void Run(Awaiter<bool> awaiter)
        {
            var winType = (_responseWrapper.SpinGameResponse?.winType ?? string.Empty).ParseValuedEnum(ExtraWinType.None);
            if (ShouldShowBigWinOnRunnable(winType))
                SendBigWinEvent(awaiter, _responseWrapper.SpinResult.winAmount);
        }

        protected virtual bool ShouldShowBigWinOnRunnable(ExtraWinType winType)
        {
            return !(_locker?.IsLockBigMegaWin ?? false) && BigWinCondition(winType);
        }

        protected bool BigWinCondition(ExtraWinType winType)
        {
            return MachineEnvironment.PluginFeatures.IsBigWinEnabled && winType.IsBigWin();
        }

        /// <summary>
        /// The awaiter is held until the big win is done.
        /// </summary>
        protected void SendBigWinEvent(Awaiter<bool> awaiter, long winAmount)
        {
            awaiter.AddRef();
            MachineEnvironment.EventAggregator.SendMessage(new BigWin(awaiter));
        }
    }
}
