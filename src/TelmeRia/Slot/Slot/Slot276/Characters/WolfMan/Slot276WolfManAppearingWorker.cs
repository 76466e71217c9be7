/*
 * Plays the WolfMan appear animation: the worker awaits the WolfMan control under the stored id
 * from the character provider, then awaits AppearAsync, which posts "appear" to that control's
 * node.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using Core.Utils;
using Slots.Common.Helpers;

namespace TelmeRia.Slot.Slot.Slot276.Characters.WolfMan
{
    public class Slot276WolfManAppearingWorker : IWorker
    {
        private readonly Slot276CharacterProvider _characterProvider;
        private readonly int _wolfManId;

        public Slot276WolfManAppearingWorker(
            Slot276CharacterProvider characterProvider,
            int wolfManId)
        {
            _characterProvider = characterProvider;
            _wolfManId = wolfManId;
        }

        public async Task DoWorkAsync(CancellationToken token)
        {
            // The lookup and the animation take the same token.
            var uiControl = await _characterProvider
                .GetCharacterAsync<Slot276WolfManUiControl>(_wolfManId, token)
                .WithCancellation(token);
            await uiControl.AppearAsync(token);
        }
    }
}
