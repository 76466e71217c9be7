/*
 * Worker that fetches the Dracula control by id, awaits the single idle animation and then starts
 * the idle loop.
 */
using System.Threading.Tasks;
using System.Threading;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using Slots.Common.Helpers;

namespace TelmeRia.Slot.Slot.Slot276.Characters.Dracula
{
    public class Slot276DraculaIdlingWorker : IWorker
    {
        private readonly Slot276CharacterProvider _draculaCharacterProvider;
        private readonly int _draculaId;

        public Slot276DraculaIdlingWorker(Slot276CharacterProvider draculaCharacterProvider, int draculaId)
        {
            _draculaCharacterProvider = draculaCharacterProvider;
            _draculaId = draculaId;
        }

        public async Task DoWorkAsync(CancellationToken token)
        {
            var character = await _draculaCharacterProvider
                .GetCharacterAsync<Slot276DraculaUiControl>(_draculaId, token).WithCancellation(token);
            
            // The loop begins only after idle completes. DoWorkAsync finishes as soon as the loop
            // is started, and the loop keeps running under the same token.
            await character.IdleAsync(token);
            character.IdleLoopAsync(token); // async -> no need to wait
        }
    }
}
