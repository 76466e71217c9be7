/*
 * Closes the free spins presentation in a single worker step. It marks the footer busy and awaits
 * the free spins end popup. Then it removes the multiplier display, restores the regular
 * background and sets the bet back to the last bet. Only the popup step is awaited; the three
 * cleanup calls are synchronous and run in order after it.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.AverageBet;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Controllers;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot278.Background;
using TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.WildMultiplier;

namespace TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic
{
    public class Slot278FreeSpinsEndWorker : IWorker
    {
        private readonly IFreeSpinsEndController _fsController;
        private readonly Slot278BackgroundController _background;
        private readonly ISlot278FreeSpinsWildMultiplierController _multiplierController;
        private readonly IAverageBetController _averageBetController;
        private readonly ISpinStopFooter _footer;

        public Slot278FreeSpinsEndWorker(IFreeSpinsEndController fsController, Slot278BackgroundController background,
            ISlot278FreeSpinsWildMultiplierController multiplierController, IAverageBetController averageBetController,
            ISpinStopFooter footer)
        {
            _fsController = fsController;
            _multiplierController = multiplierController;
            _averageBetController = averageBetController;
            _footer = footer;
            _background = background;
        }

        public async Task DoWorkAsync(CancellationToken token)
        {
            // Set before the popup is awaited, so the footer stays busy for as long as the popup
            // runs.
            _footer.ToBusySpin();
            await _fsController.ShowPopupAsync(token);
            // Runs only after the popup task completes, so the multipliers stay visible behind the
            // popup; if that task faults or is canceled, the await throws and none of the cleanup
            // below runs.
            _multiplierController.HideMultiplier();
            _background.ShowRegularBackground();
            _averageBetController.SetLastBet();
        }
    }
}
