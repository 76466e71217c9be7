/*
 * Runs the base-game spin step. It puts the footer into its busy stop state, sets base-game fake
 * reels, and waits for the spinning reels to finish. It then returns the footer to idle unless
 * free spins are pending. Cancellation is checked before starting and again after the wait.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot272.SmartFakeReels;

namespace TelmeRia.Slot.Slot.Slot272.StateMachine.StateControllers
{
    internal class Slot272BaseGameFeatureController
    {
        private readonly ISpinStopFooter _spinStopFooter;
        private readonly ISlot272SmartFakeReelsController _smartFakeReelsController;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot272BaseGameFeatureController(
            ISpinStopFooter spinStopFooter, 
            ISlot272SmartFakeReelsController smartFakeReelsController,
            IResponseProvider<SpinResponse> responseProvider)
        {
            _spinStopFooter = spinStopFooter;
            _smartFakeReelsController = smartFakeReelsController;
            _responseProvider = responseProvider;
        }

        public async Task ProcessBaseGameAsync(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();

            _spinStopFooter.ToBusyStop();

            _smartFakeReelsController.SetBaseGameSmartFakeReels();
            await _smartFakeReelsController.WaitSpinningReelsAsync();

            token.ThrowIfCancellationRequested();

            // The footer stays busy while the current response still holds free spins. The
            // free-spin step, ProcessFreeSpinFeatureAsync, ends with its own ToIdleStop call.
            if (_responseProvider.Current.FreeSpins.Count == 0)
                _spinStopFooter.ToIdleStop();
        }
    }
}
