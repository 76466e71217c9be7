/*
 * Worker step that removes all characters through the cleaner. The work is synchronous, so it
 * hands back an already-completed task and ignores the token.
 */
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot276.Characters
{
    public class Slot276CharacterCleaningWorker : IWorker
    {
        private readonly Slot276CharacterCleaner _characterCleaner;

        public Slot276CharacterCleaningWorker(Slot276CharacterCleaner characterCleaner)
        {
            _characterCleaner = characterCleaner;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            _characterCleaner.Clean();
            return Task.CompletedTask;
        }
    }
}
