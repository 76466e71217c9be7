/*
 * Plays the scatter game: clears the footer win, waits for the scatter controller, switches to
 * free spins and refreshes the fake reels. The token is checked here only before anything starts.
 */
namespace TelmeRia.Slot.Slot.Slot270.Transitions
{
    using Footer;
    using MultiEngine.SlotSwitch;
    using ScatterGame;
    using Shared.Slot.FakeReels;
    using System.Threading;
    using System.Threading.Tasks;

    public class Slot270ScatterActionProvider
    {
        private readonly Slot270ScatterGameController _controller;
        private readonly ISpinStopFooter _spinStopFooter;
        private readonly ISlotSwitcherController _slotSwitcher;
        private readonly IFakeReelsController _fakeReelsController;

        public Slot270ScatterActionProvider(Slot270ScatterGameController controller,
            ISpinStopFooter spinStopFooter,
            ISlotSwitcherController slotSwitcher,
            IFakeReelsController fakeReelsController)
        {
            _controller = controller;
            _spinStopFooter = spinStopFooter;
            _slotSwitcher = slotSwitcher;
            _fakeReelsController = fakeReelsController;
        }

        public async Task PlayScatterAsync(CancellationToken token)
        {
            // Throws at once if cancellation was already requested, before the footer is touched.
            token.ThrowIfCancellationRequested();

            _spinStopFooter.SetWin(0, 0);

            // If this throws, including on cancellation, the switch to free spins and the
            // fake-reel refresh do not run.
            await _controller.PlayAsync(token);

            _slotSwitcher.SwitchToFreeSpins();

            _fakeReelsController.UpdateFakeReels();
        }
    }
}
