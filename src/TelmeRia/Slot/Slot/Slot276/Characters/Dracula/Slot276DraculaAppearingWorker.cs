/*
 * Worker that fetches the Dracula character control for its feature id, waits for the appear
 * animation to finish and then switches the character to its static state.
 */
using System.Threading.Tasks;
using System.Threading;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using Slots.Common.Helpers;

namespace TelmeRia.Slot.Slot.Slot276.Characters.Dracula
{
    public class Slot276DraculaAppearingWorker : IWorker
    {
        private readonly Slot276CharacterProvider _characterProvider;
        private readonly int _featureId;

        public Slot276DraculaAppearingWorker(Slot276CharacterProvider characterProvider, int featureId)
        {
            _characterProvider = characterProvider;
            _featureId = featureId;
        }

        public async Task DoWorkAsync(CancellationToken token)
        {
            var character = await _characterProvider
                .GetCharacterAsync<Slot276DraculaUiControl>(_featureId, token).WithCancellation(token);
            
            // Static is posted only after the appear task completes, so the two events reach the
            // state machine in this order.
            await character.AppearAsync(token);
            character.Static();
        }
    }
}
