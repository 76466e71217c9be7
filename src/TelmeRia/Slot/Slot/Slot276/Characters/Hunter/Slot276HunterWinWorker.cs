/*
 * Plays the Hunter win animation: it awaits the Hunter control for the stored id, then awaits
 * WinAsync, which posts "win" to the character's state machine.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using Slots.Common.Helpers;

namespace TelmeRia.Slot.Slot.Slot276.Characters.Hunter
{
    public class Slot276HunterWinWorker : IWorker
    {
        private readonly Slot276CharacterProvider _characterProvider;
        private readonly int _hunterId;


        public Slot276HunterWinWorker(
            Slot276CharacterProvider characterProvider,
            int hunterId)
        {
            _characterProvider = characterProvider;
            _hunterId = hunterId;
        }

        public async Task DoWorkAsync(CancellationToken token)
        {
            // The token reaches the provider, the WithCancellation wrapper and the animation.
            var uiControl = await _characterProvider.GetCharacterAsync<Slot276HunterUiControl>(_hunterId, token)
                .WithCancellation(token);
            await uiControl.WinAsync(token);
        }
    }
}
