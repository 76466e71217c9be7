/*
 * Plays an iteration's lock-it-link prize, if there is one, through the lock-it-link controller.
 * It then animates the footer total win up by the prize.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.Footer;
using TelmeRia.Slot.Slot.Slot245.LockItLink;


namespace TelmeRia.Slot.Slot.Slot245.FallenIcons.IterationProcessors
{
    public class Slot245LockItLinkPrizeProcessor : ISlot245FallenIconsIterationProcessor
    {
        private readonly Slot245LockItLinkController _controller;
        private readonly IFooterFreeSpinsTotalWinController _animationController;

        public Slot245LockItLinkPrizeProcessor(Slot245LockItLinkController controller, IFooterFreeSpinsTotalWinController animationController)
        {
            _controller = controller;
            _animationController = animationController;
        }

        public async Task ProcessAsync(Slot245FallenIconsItemModel iteration, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            // Iterations whose model equals Slot245LockItLinkModel.Empty have no prize and are
            // skipped.
            if (iteration.LockItLink != Slot245LockItLinkModel.Empty)
            {
                await _controller.ProcessAsync(iteration.LockItLink, token);
                token.ThrowIfCancellationRequested();
                var wonPrize = iteration.LockItLink.WonPrize;
                // The animation target is the footer's current total plus this prize, for example
                // 1000 + 250 = 1250.
                _animationController.StartDigitAnimation(_animationController.CurrentTotalWin + wonPrize.TotalWin);
            }
        }
    }
}
