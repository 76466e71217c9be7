/*
 * Drives the footer total-win display. Two server events set the shown total directly: the
 * free-spin total or the respin collapsing win. Run starts the digit animation only in a
 * free-spins round with no active respins. Both event handlers write through UpdateTotalWin, which
 * keeps the inherited _respinTotalWin in step with the text.
 */
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using TelmeRia.Slot.Slot.Slot170.Detectors;
using TelmeRia.Slot.SlotCommon.Slot252;
using TelmeRia.Slot.Slot.Slot242.Footer;
using Monosyne.Ext;
using Slots.Common;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;

namespace TelmeRia.Slot.Slot.Slot252.Footer
{
    internal class Slot252TotalWinAnimationComponent : Slot242TotalWinAnimationComponentBase,
        IListener<Slot252Events.UpdateFreeSpinWinFromServer>,
        IListener<Slot252Events.UpdateRespinWinFromServer>
    {
        private readonly IActivityEngineDetector _fsDetector = new FreeSpinsActivityEngineDetector();
        private readonly IActivityEngineDetector _rsDetector = new Slot170ReSpinsActivityEngineDetector();

        public Slot252TotalWinAnimationComponent(IResponseProvider<SpinResponse> responseProvider,
            IBetManagerProvider betManagerProvider, IEventAggregator eventAggregator, FooterComponent footerComponent)
            : base(responseProvider, betManagerProvider, eventAggregator, footerComponent)
        {
        }

        public void Handle(Slot252Events.UpdateFreeSpinWinFromServer message)
        {
            // FreeSpinsAmount is cast to long before display.
            UpdateTotalWin((long)_responseProvider.Current.FreeSpinsAmount);
        }
        
        public void Handle(Slot252Events.UpdateRespinWinFromServer message)
        {
            UpdateTotalWin(_responseProvider.Current.CollapsingWinAmount);
        }

        /// <summary>
        /// Stores the value in the inherited field and writes it to the footer text in one step, so
        /// later base-class animation starts from the shown total.
        /// </summary>
        private void UpdateTotalWin(long totalWin)
        {
            _respinTotalWin = totalWin;
            Footer.TotalWinText.GetFormattedTextLine().Text = totalWin.ToCommaSeparatedString();
        }

        public override void Run(Awaiter<bool> awaiter)
        {
            SpinResponse current = _responseProvider.Current;
            SpinResponse previous = _responseProvider.Previous;
            
            // Both detectors read the same current and previous responses. Free spins must be
            // active and respins inactive. For example, a free spin that starts a respin skips the
            // animation.
            if (_fsDetector.IsActive(null, current, previous) && _rsDetector.IsActive(null, current, previous) == false)
            {
                // When WinAmount is 0 and FreeSpinsMinimalWin is 0, nothing animates and the
                // footer keeps its current text.
                if (current.WinAmount > 0 || current.FreeSpinsMinimalWin > 0)
                {
                    StartDigitAnimation(FreeSpinsAmount);
                }
            }
        }
    }
}
