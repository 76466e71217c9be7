/*
 * Plays the WolfMan lose animation: it awaits the WolfMan control for the stored id, then awaits
 * LoseAsync, which posts the "lose" event to that control's state machine.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using Core.Utils;
using Slots.Common.Helpers;

namespace TelmeRia.Slot.Slot.Slot276.Characters.WolfMan
{
    public class Slot276WolfManLoseWorker : IWorker
    {
        private readonly Slot276CharacterProvider _characterProvider;
        private readonly int _wolfManId;

        public Slot276WolfManLoseWorker(
            Slot276CharacterProvider characterProvider,
            int wolfManId)
        {
            _characterProvider = characterProvider;
            _wolfManId = wolfManId;
        }

        public async Task DoWorkAsync(CancellationToken token)
        {
            // Cancelling the token ends either the wait for the control or the animation.
            var uiControl = await _characterProvider.GetCharacterAsync<Slot276WolfManUiControl>(_wolfManId, token)
                .WithCancellation(token);
            await uiControl.LoseAsync(token);
        }
    }
}
