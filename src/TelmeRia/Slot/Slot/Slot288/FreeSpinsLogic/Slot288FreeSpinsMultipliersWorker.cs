/*
 * Worker step that shows the free spins multiplier and then plays its scatter count-up.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

namespace TelmeRia.Slot.Slot.Slot288.FreeSpinsLogic
{
    public class Slot288FreeSpinsMultipliersWorker : IWorker
    {
        private readonly Slot288FreeSpinsMultiplierController _multiplierController;
        private readonly Slot288FreeSpinsMultiplierUiController _multiplierUiController;

        public Slot288FreeSpinsMultipliersWorker(Slot288FreeSpinsMultiplierController multiplierController, Slot288FreeSpinsMultiplierUiController multiplierUiController)
        {
            _multiplierController = multiplierController;
            _multiplierUiController = multiplierUiController;
        }

        public async Task DoWorkAsync(CancellationToken token)
        {
            // The order matters because AppearAsync blanks the text. Running it after
            // SetMultiplierAsync would erase the final count.
            await _multiplierUiController.AppearAsync(token);
            await _multiplierController.SetMultiplierAsync(token);
        }
    }
}
