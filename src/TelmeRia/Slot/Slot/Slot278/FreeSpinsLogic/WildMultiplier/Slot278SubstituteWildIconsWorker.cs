/*
 * Exposes wild icon substitution as a worker step and returns its task, so the sequence waits
 * until every transition animation started for the substituted icons has finished.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

namespace TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.WildMultiplier
{
    public class Slot278SubstituteWildIconsWorker : IWorker
    {
        private readonly Slot278FreeSpinsWildIconSubstituteController _substituteController;

        public Slot278SubstituteWildIconsWorker(Slot278FreeSpinsWildIconSubstituteController substituteController)
        {
            _substituteController = substituteController;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            return _substituteController.SubstituteIconsAsync(token);
        }
    }
}
