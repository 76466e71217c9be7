/*
 * Shows the additional free-spins background whenever FreeSpinRecovery is entering. This replaces
 * the base subscription, since Subscribe does not call base. Unsubscribe runs the base cleanup
 * first, then removes this handler.
 */
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot149.Animations
{
    class Slot149AdditionalFreeSpinsBgComponent : AdditionalFreeSpinsBgComponent
    {
        public override void Subscribe()
        {
            GameStateMachine.FreeSpinRecovery.Entering += ShowFreeSpinsBg;
        }

        public override void Unsubscribe()
        {
            base.Unsubscribe();
            GameStateMachine.FreeSpinRecovery.Entering -= ShowFreeSpinsBg;
        }
    }
}
