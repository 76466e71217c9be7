/*
 * Plays the Hunter shooting animation: it awaits the Hunter control for the stored character id
 * and then awaits ShootAsync, which posts the scene event named "action".
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.SlotCommon.Slot276;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using Monosyne;
using Slots.Common.Helpers; 

namespace TelmeRia.Slot.Slot.Slot276.Characters.Hunter
{
    public class Slot276HunterShootingWorker : IWorker
    {
        private readonly Slot276CharacterProvider _characterProvider;
        /// <summary>
        /// Id given to the character provider to pick the Hunter control that shoots.
        /// </summary>
        private readonly int _characterId;

        public Slot276HunterShootingWorker(
            Slot276CharacterProvider characterProvider,
            IFramePulse framePulse,
            ISlot276HunterConfig hunterConfig,
            int characterId)
        {
            _characterProvider = characterProvider;
            _characterId = characterId;
        }

        public async Task DoWorkAsync(CancellationToken token)
        {
            // The token is passed to both the lookup and the shot.
            var uiControl = await _characterProvider.GetCharacterAsync<Slot276HunterUiControl>(_characterId, token);
            await uiControl.ShootAsync(token);
        }
    }
}
