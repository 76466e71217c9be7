/*
 * Plays the Frank character's appear animation: the worker awaits the control registered under the
 * stored id and then awaits AppearAsync, finishing only after it.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using Slots.Common.Helpers;

namespace TelmeRia.Slot.Slot.Slot276.Characters.Frank
{
    public class Slot276FrankAppearingWorker : IWorker
    {
        private readonly Slot276CharacterProvider _characterProvider;
        private readonly int _frankId;

        public Slot276FrankAppearingWorker(
            Slot276CharacterProvider characterProvider,
            int frankId)
        {
            _characterProvider = characterProvider;
            _frankId = frankId;
        }

        public async Task DoWorkAsync(CancellationToken token)
        {
            // The same token goes to the provider, the WithCancellation wrapper and the animation.
            var uiControl = await _characterProvider.GetCharacterAsync<Slot276FrankUiControl>(_frankId, token)
                .WithCancellation(token);
            await uiControl.AppearAsync(token);
        }
    }
}
