/*
 * Returns the character control for a feature id. It creates the control once through the factory
 * and caches it in the repository, so repeated calls reuse the same instance until the repository
 * clears that id.
 */
using Monosyne.Components;
using Slots.Common.Helpers;
using Slots.Common.Screen;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot276.Characters
{
    public class Slot276CharacterProvider
    {
        private readonly Slot276CharacterRepository _characterRepository;
        private readonly Slot276CharacterFactory _characterFactory;

        public Slot276CharacterProvider(Slot276CharacterRepository characterRepository, Slot276CharacterFactory characterFactory)
        {
            _characterRepository = characterRepository;
            _characterFactory = characterFactory;
        }

        public async Task<T> GetCharacterAsync<T>(int featureId, CancellationToken token) where T : UiControl
        {
            if (_characterRepository.TryGetValue(featureId, out var character))
            {
                // The cast throws InvalidCastException if the cached control was first created for
                // this id with a different type T.
                return (T)character;
            }

            character = await _characterFactory.Create<T>(featureId, token).WithCancellation(token);
            // Add also attaches the new control to the scene container, so a created character
            // joins the scene only at this step. It happens after the awaited creation finishes.
            _characterRepository.Add(featureId, character);
            return (T)character;
        }
    }
}
