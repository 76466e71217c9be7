/*
 * Worker step that closes free spins. It clears the drawn win lines, waits for the multiplier
 * display to hide and then shows the free spins end popup, in that order.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Controllers;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Core.ReelsSceneObjects;

namespace TelmeRia.Slot.Slot.Slot288.FreeSpinsLogic
{
    public class Slot288FreeSpinsEndWorker : IWorker
    {
        private readonly Slot288FreeSpinsMultiplierUiController _freeSpinsMultiplierUiController;
        private readonly IFreeSpinsEndController _freeSpinsEndController;
        private readonly IReelsLinesObject _lineRenderer;

        public Slot288FreeSpinsEndWorker(Slot288FreeSpinsMultiplierUiController freeSpinsMultiplierUiController, IFreeSpinsEndController freeSpinsEndController,
            IReelsLinesObject lineRenderer)
        {
            _freeSpinsMultiplierUiController = freeSpinsMultiplierUiController;
            _freeSpinsEndController = freeSpinsEndController;
            _lineRenderer = lineRenderer;
        }

        public async Task DoWorkAsync(CancellationToken token)
        {
            // Lines are cleared synchronously, before anything is awaited, so they are already
            // gone while the multiplier hides.
            _lineRenderer.DrawableLines.Clear();
            await _freeSpinsMultiplierUiController.HideAsync(token);
            // The popup is requested only after the hide animation completes. A cancellation
            // during the hide means the popup is never shown.
            await _freeSpinsEndController.ShowPopupAsync(token);
        }
    }
}
