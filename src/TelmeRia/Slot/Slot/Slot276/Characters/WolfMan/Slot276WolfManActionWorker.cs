/*
 * Plays the WolfMan action animation: it awaits the WolfMan control for the stored id, then awaits
 * ActionAsync, which posts the "action" event, and completes after it.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using Slots.Common.Helpers;

namespace TelmeRia.Slot.Slot.Slot276.Characters.WolfMan
{
    public class Slot276WolfManActionWorker : IWorker
    {
        private readonly Slot276CharacterProvider _characterProvider;
        /// <summary>
        /// Id handed to the character provider to choose the WolfMan control.
        /// </summary>
        private readonly int _wolfManId;

        public Slot276WolfManActionWorker(
            Slot276CharacterProvider characterProvider,
            int wolfManId)
        {
            _characterProvider = characterProvider;
            _wolfManId = wolfManId;
        }

        public async Task DoWorkAsync(CancellationToken token)
        {
            var uiControl = await _characterProvider.GetCharacterAsync<Slot276WolfManUiControl>(_wolfManId, token)
                .WithCancellation(token);
            await uiControl.ActionAsync(token);
        }
    }
}
