/*
 * Worker that prepares the screen for respins synchronously. It switches the jackpot display to
 * respins mode, sets up the sticky icons and counters, and refreshes the jackpot values from the
 * current response.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot242.Sticky;
using TelmeRia.Slot.Slot.Slot287.FreeSpins;
using TelmeRia.Slot.Slot.Slot287.Jackpot;

namespace TelmeRia.Slot.Slot.Slot287.Workers;

internal class Slot287ReSpinStartFrameWorker : IWorker
{
    private readonly Slot287JackpotController _jackpotController;
    private readonly IResponseProvider<SpinResponse> _spinResponse;
    private readonly ISlot242StickyProcessor _stickyProcessor;
    private readonly ISlot287JackpotUpdater _jackpotUpdater;
    private readonly Slot287FrameController _frame;

    public Slot287ReSpinStartFrameWorker(IResponseProvider<SpinResponse> spinResponse, Slot287JackpotController jackpotController, ISlot242StickyProcessor stickyProcessor, ISlot287JackpotUpdater jackpotUpdater, Slot287FrameController frame)
    {
        _spinResponse = spinResponse;
        _jackpotController = jackpotController;
        _stickyProcessor = stickyProcessor;
        _jackpotUpdater = jackpotUpdater;
        _frame = frame;
    }

    public Task DoWorkAsync(CancellationToken token)
    {
        _jackpotController.SetReSpinsMode();
        // The frame switches to free spin mode only when the response holds free spins; otherwise
        // its mode is not changed here.
        if (_spinResponse.Current.FreeSpins.Count > 0)
        {
            _frame.SetFreeSpinMode();
        }
        // Pre-sticking runs before the counters are set up and before the jackpot update, in this
        // fixed order, with -1 passed as given.
        _stickyProcessor.PreStickIcons(-1);
        _stickyProcessor.InitPigCounters();
        _jackpotUpdater.UpdateJackpot(_spinResponse.Current);
        return Task.CompletedTask;
    }
}
