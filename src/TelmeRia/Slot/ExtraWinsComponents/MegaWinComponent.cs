using Monosyne.Ext;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events.ExtraWinEvents;

namespace TelmeRia.Slot.ExtraWinsComponents
{
    /// <summary>
    /// Sends the mega win (mega, epic or free-XP big win) at the end of a spin when the machine has
    /// the mega win enabled; the spin ends once the mega win is done. A machine's locker, when it
    /// has one, holds the mega win back while it locks big and mega wins.
    /// </summary>
    public class MegaWinComponent : BaseExtraWinComponent
    {
        private readonly IBigMegaWinLocker _locker;

        public MegaWinComponent(IBigMegaWinLocker locker = null)
        {
            _locker = locker;
        }

        public override void Run(Awaiter<bool> awaiter)
        {
            var winType = (_responseWrapper.SpinGameResponse?.winType ?? string.Empty).ParseValuedEnum(ExtraWinType.None);
            if (ShouldShowMegaWinOnRunnable(winType))
                SendMegaWinEvent(awaiter, _responseWrapper.SpinResult.winAmount);
        }

        protected virtual bool ShouldShowMegaWinOnRunnable(ExtraWinType winType)
        {
            return !(_locker?.IsLockBigMegaWin ?? false) && MegaWinCondition(winType);
        }

        protected bool MegaWinCondition(ExtraWinType winType)
        {
            return MachineEnvironment.PluginFeatures.IsMegaWinEnabled && winType.IsMegaWin();
        }

        /// <summary>
        /// The awaiter is held until the mega win is done.
        /// </summary>
        protected void SendMegaWinEvent(Awaiter<bool> awaiter, long winAmount)
        {
            awaiter.AddRef();
            MachineEnvironment.EventAggregator.SendMessage(new MegaWin(awaiter));
        }
    }
}
