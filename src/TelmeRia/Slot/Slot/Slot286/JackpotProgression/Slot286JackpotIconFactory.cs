/*
 * Creates and initializes the two UI controls of an icon fly through the slot UI control factory,
 * turning a null result into a cancellation exception so a caller gets either a control or an
 * exception.
 */
using System;
using System.Threading.Tasks;
using TelmeRia.Shared;

namespace TelmeRia.Slot.Slot.Slot286.JackpotProgression
{
    public class Slot286JackpotIconFactory
    {
        private readonly SlotUiControlFactory _slotUiControlFactory;

        public Slot286JackpotIconFactory(SlotUiControlFactory slotUiControlFactory)
        {
            _slotUiControlFactory = slotUiControlFactory;
        }

        public async Task<IconFlyUiControl> CreateIconAsync(int icon, System.Threading.CancellationToken token)
        {
            // The icon id is passed to the factory as the creation argument of the fly icon.
            var result = await _slotUiControlFactory.CreateAndInitializeAsync<IconFlyUiControl>(token, icon);
            Utils.ThrowCanceledIfNull(result);
            return result;
        }
        
        public async Task<Slot286IconHolderUiControl> CreateHolderAsync(System.Threading.CancellationToken token)
        {
            var result = await _slotUiControlFactory.CreateAndInitializeAsync<Slot286IconHolderUiControl>(token);
            Utils.ThrowCanceledIfNull(result);
            return result;
        }
    }
}
