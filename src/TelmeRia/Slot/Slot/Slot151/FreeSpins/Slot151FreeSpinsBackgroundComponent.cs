/*
 * Also shows the free spins background when entering free spin recovery, in addition to whatever
 * the base component subscribes to.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot151.FreeSpins
{
    internal class Slot151FreeSpinsBackgroundComponent : AdditionalFreeSpinsBgComponent
    {
        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.FreeSpinRecovery.Entering += ShowFreeSpinsBg;
        }

        public override void Unsubscribe()
        {
            // Removed before the base unsubscribes, mirroring Subscribe. Each Subscribe needs one
            // matching Unsubscribe, or ShowFreeSpinsBg runs more than once per entry.
            GameStateMachine.FreeSpinRecovery.Entering -= ShowFreeSpinsBg;
            base.Unsubscribe();
        }
    }
}
