/*
 * Fetches the character with the configured id from the provider on each run, with the wait
 * wrapped in WithCancellation, then plays its win animation.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using Core.Utils;
using Slots.Common.Helpers;

namespace TelmeRia.Slot.Slot.Slot276.Characters.WolfMan
{
    public class Slot276WolfManWinWorker : IWorker
    {
        private readonly Slot276CharacterProvider _characterProvider;
        private readonly int _wolfManId;

        public Slot276WolfManWinWorker(
            Slot276CharacterProvider characterProvider,
            int wolfManId)
        {
            _characterProvider = characterProvider;
            _wolfManId = wolfManId;
        }

        public async Task DoWorkAsync(CancellationToken token)
        {
            // No control is cached, so each run looks the character up again; WinAsync starts only
            // after this lookup completes.
            var uiControl = await _characterProvider.GetCharacterAsync<Slot276WolfManUiControl>(_wolfManId, token)
                .WithCancellation(token);
            await uiControl.WinAsync(token);
        }
    }
}
