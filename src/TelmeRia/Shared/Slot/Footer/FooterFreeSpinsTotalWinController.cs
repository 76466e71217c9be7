using System;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils;
using TelmeRia.Slot.Footer;

namespace TelmeRia.Shared.Slot.Footer
{
    /// <summary>
    /// The footer's total win in free spins, counted up as TotalWinAnimationComponent counts it: the footer's total win
    /// text counts to the asked amount over a second, and when the count is done the text, the footer's win and the
    /// current total are that amount (an amount already shown is not counted again). Ending the animation ends a
    /// count still running; a count still running when the machine's scope ends stops where it is.
    /// </summary>
    public class FooterFreeSpinsTotalWinController : IFooterFreeSpinsTotalWinController, IDisposable
    {
        private const int DigitsAnimateDuration = 1000;

        private readonly IFooterWithTotalWin _footer;
        private readonly ActionActivator _actionActivator;

        public long CurrentTotalWin { get; set; }

        public FooterFreeSpinsTotalWinController(IFooterWithTotalWin footer, IFramePulse framePulse)
        {
            _footer = footer;
            _actionActivator = new ActionActivator(framePulse, null);
        }

        public void StartDigitAnimation(long winAmount)
        {
            if (CurrentTotalWin == winAmount)
                return;

            var animation = ActionHelpers.GetAnimateTextLabelDigitAction(_footer.TotalWinText, winAmount, DigitsAnimateDuration);
            if (animation == null)
                return;

            _actionActivator.Action = animation;
            animation.SubscribeFireOnceEvent(
                a => animation.Done += a,
                a => animation.Done -= a,
                () =>
                {
                    CurrentTotalWin = winAmount;
                    _footer.TotalWinText.GetFormattedTextLine().Text = winAmount.ToCommaSeparatedString();
                    _footer.SetWin(winAmount);
                });
            _actionActivator.Start();
        }

        public void EndAnimation()
        {
            if (_actionActivator.Started)
                _actionActivator.End();
        }

        public void ResetCurrentTotalWin()
        {
            CurrentTotalWin = 0;
        }

        public void Dispose()
        {
            _actionActivator.Stop();
        }
    }
}
