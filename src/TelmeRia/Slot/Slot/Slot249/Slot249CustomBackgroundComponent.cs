/*
 * Switches the slot background by posting state machine events; in free spin mode it appends the
 * current response's free spin mode id to the free spin event name, so each mode id reaches its
 * own state.
 */
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot249
{
    internal class Slot249CustomBackgroundComponent : TelmeRia.Slot.Components.CustomBackgroundComponent
    {
        public Slot249CustomBackgroundComponent(string backgroundId, string regularBackground, string freeSpinBackground)
             : base(backgroundId, regularBackground, freeSpinBackground, "respin")
        {
        }

        protected override void ShowFreeSpinBackground()
        {
            _background.PostStateMachineEvent(_freeSpinBackground + CurrentResponse.freeSpinModeId.ToString());
        }
    }
}
