/*
 * Worker that asks the fake reels controller to refresh its reels; it runs synchronously and
 * ignores the cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.FakeReels;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

namespace TelmeRia.Slot.Slot.Slot277.FreeSpins.Workers
{
    public class Slot277UpdateFakeReelsWorker : IWorker
    {
        private readonly IFakeReelsController _fakeReelsController;

        public Slot277UpdateFakeReelsWorker(IFakeReelsController fakeReelsController)
        {
            _fakeReelsController = fakeReelsController;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            _fakeReelsController.UpdateFakeReels();
            return Task.CompletedTask;
        }
    }
}
