/*
 * Creates and initializes a character control of the requested type through the shared UI control
 * factory, passing the character id as a string argument. Every control it returns has a draw
 * order of 50.
 */
using TelmeRia.Shared;
using Monosyne.Components;
using Slots.Common.Helpers;
using Slots.Common.Screen;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot276.Characters
{
    public class Slot276CharacterFactory
    {
        private readonly SlotUiControlFactory _controlFactory;

        public Slot276CharacterFactory(SlotUiControlFactory controlFactory)
        {
            _controlFactory = controlFactory;
        }

        public async Task<T> Create<T>(int characterId, CancellationToken token) where T : UiControl
        {
            var control = await _controlFactory.CreateAndInitializeAsync<T>(token, characterId.ToString()).WithCancellation(token);
            // All characters get the same fixed draw order, so this single value decides how they
            // stack against other scene controls.
            control.DrawOrder = 50;
            return control;
        }
    }
}
