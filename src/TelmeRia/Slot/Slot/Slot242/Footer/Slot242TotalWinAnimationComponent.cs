using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Slot.Footer;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using RespinEvents = TelmeRia.Slot.Events.RespinEvents;

namespace TelmeRia.Slot.Slot.Slot242.Footer
{
    /// <summary>
    /// Footer total win of slot 242: during respins it shows the win the respins started with plus every pig's win
    /// as the pigs are collected, written straight to the footer text.
    /// </summary>
    internal class Slot242TotalWinAnimationComponent : Slot242TotalWinAnimationComponentBase,
        IListener<RespinEvents.Start>,
        IListener<RespinEvents.Update>
    {
        public Slot242TotalWinAnimationComponent(IResponseProvider<SpinResponse> responseProvider,
            IBetManagerProvider betManagerProvider, IEventAggregator eventAggregator, FooterComponent footerComponent)
            : base(responseProvider, betManagerProvider, eventAggregator, footerComponent)
        {
        }

        public void Handle(RespinEvents.Start message)
        {
            UpdateTotalWin((long)message.WinAmount);
        }

        public void Handle(RespinEvents.Update message)
        {
            UpdateTotalWin(_respinTotalWin + (long)message.WinAmount);
        }

        private void UpdateTotalWin(long totalWin)
        {
            _respinTotalWin = totalWin;
            Footer.TotalWinText.GetFormattedTextLine().Text = totalWin.ToCommaSeparatedString();
        }
    }
}
