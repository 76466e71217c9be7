/*
 * Starts the free spins presentation. It awaits the start popup, then awaits the creation and
 * setting of the per-reel multiplier controls. Only after both finish does it switch to the
 * average bet, the free spins background and the free spins fake reels. If either await throws,
 * none of the later synchronous steps run.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.AverageBet;
using TelmeRia.Shared.Slot.FakeReels;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Controllers;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot278.Background;
using TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.WildMultiplier;

namespace TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic
{
    public class Slot278FreeSpinsStartWorker : IWorker
    {
        private readonly Slot278BackgroundController _background;
        private readonly IAverageBetController _averageBetController;
        private readonly IFreeSpinStartController _fsStartController;
        private readonly ISlot278FreeSpinsWildMultiplierController _multiplierController;
        private readonly IFakeReelsController _fakeReelsController;

        public Slot278FreeSpinsStartWorker(IFreeSpinStartController fsStartController,
            ISlot278FreeSpinsWildMultiplierController multiplierController, IFakeReelsController fakeReelsController,
            Slot278BackgroundController background,
            IAverageBetController averageBetController)
        {
            _fsStartController = fsStartController;
            _multiplierController = multiplierController;
            _fakeReelsController = fakeReelsController;
            _background = background;
            _averageBetController = averageBetController;
        }

        public async Task DoWorkAsync(CancellationToken token)
        {
            await _fsStartController.ShowPopupAsync(token);
            // Awaited after the popup completes, so the multipliers appear once the popup is done;
            // the bet, background and fake reel changes below also wait for it.
            await _multiplierController.ShowMultiplierAsync(token);
            _averageBetController.SetAverageBet();
            _background.ShowFreeSpinBackground();
            _fakeReelsController.UpdateFakeReels();
        }
    }
}
