/*
 * Switches a Hunter character to its idle state: it awaits the character control for the stored
 * id, then calls IdleAsync, which posts the "idle" event to the character's scene node.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using Slots.Common.Helpers;

namespace TelmeRia.Slot.Slot.Slot276.Characters.Hunter
{
    public class Slot276HunterIdleWorker : IWorker
    {
        private readonly Slot276CharacterProvider _characterProvider;
        private readonly int _hunterId;


        public Slot276HunterIdleWorker(
            Slot276CharacterProvider characterProvider,
            int hunterId)
        {
            _characterProvider = characterProvider;
            _hunterId = hunterId;
        }

        public async Task DoWorkAsync(CancellationToken token)
        {
            // Cancellation through the token also ends the wait for the control.
            var uiControl = await _characterProvider.GetCharacterAsync<Slot276HunterUiControl>(_hunterId, token)
                .WithCancellation(token);
            uiControl.IdleAsync(token);
        }
    }
}
