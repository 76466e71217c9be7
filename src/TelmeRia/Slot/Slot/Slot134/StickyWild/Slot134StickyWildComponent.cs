/*
 * Slot 134 sticky wilds reuse the slot 129 component. Subscribe and Unsubscribe are overridden so
 * that only three free-spin state handlers are attached and detached: free-spin entering, recovery
 * entered and end of free spins. The helper turns sticky wilds off whenever the response's
 * free-spin mode is a collectable minigame.
 */
namespace TelmeRia.Slot.Slot.Slot134.StickyWild
{
    using TelmeRia.Core.ReelNetAPI;
    using TelmeRia.Slot.Slot.Slot129;

    internal class Slot134StickyWildComponent : Slot129StickyWildComponent
    {
        public Slot134StickyWildComponent(BaseStickyWildHelper helper) : base(helper)
        {
        }

        public override void Subscribe()
        {
            GameStateMachine.FreeSpin.ParamedEntering += MakeRequestOnParamedEntering;
            GameStateMachine.FreeSpinRecovery.ParamedEntered += FreeSpinRecoveryParamedEntered;
            GameStateMachine.EndOfFreeSpins.ParamedEntering += EndFreeSpin;
        }

        public override void Unsubscribe()
        {
            // Skips detaching when no state machine is set, so Unsubscribe does not throw in that
            // case.
            if (GameStateMachine != null)
            {
                GameStateMachine.FreeSpin.ParamedEntering -= MakeRequestOnParamedEntering;
                GameStateMachine.FreeSpinRecovery.ParamedEntered -= FreeSpinRecoveryParamedEntered;
                GameStateMachine.EndOfFreeSpins.ParamedEntering -= EndFreeSpin;
            }
        }
    }

    public class Slot134StickyWildHelper : BaseStickyWildHelper
    {
        public Slot134StickyWildHelper(int stickyWildId) : base(stickyWildId)
        {
        }

        /// <summary>
        /// Active only if the base helper says so and the free-spin mode id is not a collectable
        /// minigame.
        /// </summary>
        public override bool IsActive(SpinResponse response)
        {
            return base.IsActive(response)
                && !Slot134Helper.IsCollectableMinigame(response.freeSpinModeId);
        }
    }
}
