/*
 * Worker that looks up the Frank character control by the id given at construction and finishes
 * only when its exit animation has completed. The token is passed to both the lookup and the exit.
 */
using System.Threading.Tasks;
using System.Threading;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using Slots.Common.Helpers;

namespace TelmeRia.Slot.Slot.Slot276.Characters.Frank
{
    public class Slot276FrankDisappearingWorker : IWorker
    {
        private readonly Slot276CharacterProvider _characterProvider;
        private readonly int _frankId;

        public Slot276FrankDisappearingWorker(Slot276CharacterProvider characterProvider, int frankId)
        {
            _characterProvider = characterProvider;
            _frankId = frankId;
        }

        public async Task DoWorkAsync(CancellationToken token)
        {
            var character = await _characterProvider
                .GetCharacterAsync<Slot276FrankUiControl>(_frankId, token).WithCancellation(token);
            
            await character.ExitAsync(token);
        }
    }
}
