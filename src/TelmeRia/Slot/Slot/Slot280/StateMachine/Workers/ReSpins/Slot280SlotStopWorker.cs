/*
 * Worker that finishes a re-spin reel stop. It fails early if cancellation was already requested,
 * switches the footer to its busy-stop mode and waits for the reels to stop. Then it announces the
 * win from the current response and plays the win lines.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot280.ReSpins;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot280.StateMachine.Workers.ReSpins
{
	internal class Slot280SlotStopWorker : IWorker
    {
        private readonly ISpinStopFooter _footer;
        private readonly IEventAggregator _eventAggregator;
        private readonly Slot280ReSpinsActionProvider _actionProvider;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        
        public Slot280SlotStopWorker(ISpinStopFooter footer,
            IEventAggregator eventAggregator, Slot280ReSpinsActionProvider actionProvider,
            IResponseProvider<SpinResponse> responseProvider)
        {
            _footer = footer;
            _eventAggregator = eventAggregator;
            _actionProvider = actionProvider;
            _responseProvider = responseProvider;
        }

        public async Task DoWorkAsync(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            
            // The response is read before any awaiting, so the Win message uses the response that
            // was current when the worker started.
            var response = _responseProvider.Current;
            _footer.ToBusyStop();
            await _actionProvider.StopAsync(token);

            // Sent only after the reels have stopped and before the win lines play, carrying both
            // the spin win and the free-spins amount.
            _eventAggregator.SendMessage(new SlotEvents.Win(response.WinAmount, response.FreeSpinsAmount));
            await _actionProvider.PlayWinLinesAsync(token);
        }
    }
}
