/*
 * Restores the free-spins presentation when a game resumes in the middle of a round. It refreshes
 * the fake reels, puts the footer into its busy-spin state, refreshes progress, switches to the
 * average bet and shows the free-spin background. The free-spins module pairs it with the
 * InitGame-to-FreeSpinRecovery transition. Every call is synchronous, so the method returns an
 * already completed task.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.AverageBet;
using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
using TelmeRia.Shared.Slot.FakeReels;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot278.Background;

namespace TelmeRia.Slot.Slot.Slot279.FreeSpinsLogic
{
    public class Slot279FreeSpinsRecoveryWorker : IWorker
    {
        private readonly IProgressController _progressController;
        private readonly ISpinStopFooter _footer;
        private readonly IFakeReelsController _fakeReelsController;
        private readonly IAverageBetController _averageBetController;
        private readonly Slot278BackgroundController _backgroundController;

        public Slot279FreeSpinsRecoveryWorker(IProgressController progressController,
            ISpinStopFooter footer,
            IFakeReelsController fakeReelsController,
            IAverageBetController averageBetController,
            Slot278BackgroundController backgroundController)
        {
            _progressController = progressController;
            _footer = footer;
            _fakeReelsController = fakeReelsController;
            _averageBetController = averageBetController;
            _backgroundController = backgroundController;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            _fakeReelsController.UpdateFakeReels();
            _footer.ToBusySpin();
            _progressController.UpdateProgress();
            // Recovery calls SetAverageBet, which is the counterpart of the end worker's
            // SetLastBet call when a round finishes.
            _averageBetController.SetAverageBet();
            _backgroundController.ShowFreeSpinBackground();
            return Task.CompletedTask;
        }
    }
}
