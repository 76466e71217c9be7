/*
 * Rebuilds the free spins screen state without showing any popup. It switches to the average bet,
 * marks the footer busy, refreshes the progress and the fake reels, and shows the free spins
 * background, all synchronously. It then returns the task that shows the per-reel multipliers. The
 * start worker does the same work in a different order: there, the background and reels change
 * after the multipliers appear.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.AverageBet;
using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
using TelmeRia.Shared.Slot.FakeReels;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot278.Background;
using TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.WildMultiplier;

namespace TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic
{
    public class Slot278FreeSpinsRecoveryWorker : IWorker
    {
        private readonly IProgressController _progressController;
        private readonly ISlot278FreeSpinsWildMultiplierController _multiplierController;
        private readonly ISpinStopFooter _footer;
        private readonly IFakeReelsController _fakeReelsController;
        private readonly Slot278BackgroundController _backgroundController;
        private readonly IAverageBetController _averageBetController;

        public Slot278FreeSpinsRecoveryWorker(
            IProgressController progressController,
            ISlot278FreeSpinsWildMultiplierController multiplierController,
            ISpinStopFooter footer,
            IFakeReelsController fakeReelsController,
            Slot278BackgroundController backgroundController,
            IAverageBetController averageBetController)
        {
            _progressController = progressController;
            _multiplierController = multiplierController;
            _footer = footer;
            _fakeReelsController = fakeReelsController;
            _backgroundController = backgroundController;
            _averageBetController = averageBetController;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            // The bet and footer changes happen first, before any asynchronous work, so they
            // already hold when the caller gets the task back.
            _averageBetController.SetAverageBet();
            _footer.ToBusySpin();
            _progressController.UpdateProgress();
            _fakeReelsController.UpdateFakeReels();
            _backgroundController.ShowFreeSpinBackground();
            // Returned rather than awaited, so a caller awaiting DoWorkAsync still waits until the
            // multiplier controls have been created and given their values.
            return _multiplierController.ShowMultiplierAsync(token);
        }
    }
}
