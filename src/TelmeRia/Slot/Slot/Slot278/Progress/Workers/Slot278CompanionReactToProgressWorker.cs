/*
 * Puts the spin footer into its busy-stop state and then hands back the companion's reaction to
 * progress as the worker's task.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot278.Companion;
using Monosyne;
using Monosyne.Components;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot278.Progress.Workers
{
    public class Slot278CompanionReactToProgressWorker : IWorker
    {
        private readonly ISlot278CompanionController _companionController;
        private readonly ISpinStopFooter _footer;

        public Slot278CompanionReactToProgressWorker(
            ISlot278CompanionController companionController,
            ISpinStopFooter footer)
        {
            _companionController = companionController;
            _footer = footer;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            // Switched synchronously before the reaction starts, so the footer changes state even
            // if the reaction is cancelled.
            _footer.ToBusyStop();
            
            return _companionController.ReactToProgressAsync(token);
        }
    }
}
