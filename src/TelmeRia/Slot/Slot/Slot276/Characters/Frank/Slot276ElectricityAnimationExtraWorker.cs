/*
 * Plays the extra power-up animation on the Frank character control: it awaits the control for the
 * stored feature id from the character provider, then awaits PowerUpExtraAsync, so the worker ends
 * when that animation task ends.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using Slots.Common.Helpers;

namespace TelmeRia.Slot.Slot.Slot276.Characters.Frank
{
    public class Slot276ElectricityAnimationExtraWorker: IWorker
    {
        private readonly Slot276CharacterProvider _characterProvider;
        private readonly int _featureId;

        public Slot276ElectricityAnimationExtraWorker(
            Slot276CharacterProvider characterProvider,
            int featureId)
        {
            _characterProvider = characterProvider;
            _featureId = featureId;
        }

        public async Task DoWorkAsync(CancellationToken token)
        {
            // The token cancels the wait for the control as well as the animation.
            var uiControl = await _characterProvider.GetCharacterAsync<Slot276FrankUiControl>(_featureId, token)
                .WithCancellation(token);
            await uiControl.PowerUpExtraAsync(token);
        }
    }
}
