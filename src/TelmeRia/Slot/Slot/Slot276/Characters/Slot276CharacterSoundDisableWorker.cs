/*
 * Worker step that sends a stop-sound event to every character sound holder the sounds provider
 * created. It iterates a per-call copy of the controller list and completes synchronously.
 */
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using Slots.Common.Utils;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot276.Characters
{
    public class Slot276CharacterSoundDisableWorker : IWorker
    {
        private readonly Slot276CharacterSoundsProvider _soundsProvider;

        public Slot276CharacterSoundDisableWorker(Slot276CharacterSoundsProvider soundsProvider)
        {
            _soundsProvider = soundsProvider;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            _soundsProvider.GetSoundHolderControllers().ForEach(c => c.StopSound());
            return Task.CompletedTask;
        }
    }
}
