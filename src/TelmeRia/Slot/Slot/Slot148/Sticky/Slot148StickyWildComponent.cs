/*
 * Adjusts the inherited sticky-wild behaviour for this slot. Subscribe connects three handlers
 * without calling the base subscription: entering MakeRequest, entering FreeSpinRecovery, and
 * exiting EndOfFreeSpins. Unsubscribe removes those same three handlers when a state machine
 * exists. Sticking also needs a previous response, so a response with nothing before it never
 * sticks.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot129;

namespace TelmeRia.Slot.Slot.Slot148.Sticky
{
    class Slot148StickyWildComponent : Slot129StickyWildComponent
    {
        public Slot148StickyWildComponent(BaseStickyWildHelper helper) : base(helper)
        {
        }

        public override void Subscribe()
        {
            GameStateMachine.MakeRequest.ParamedEntered += MakeRequestOnParamedEntering;

            GameStateMachine.FreeSpinRecovery.ParamedEntered += FreeSpinRecoveryParamedEntered;
            GameStateMachine.EndOfFreeSpins.ParamedExited += EndFreeSpin;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.MakeRequest.ParamedEntered -= MakeRequestOnParamedEntering;

                GameStateMachine.FreeSpinRecovery.ParamedEntered -= FreeSpinRecoveryParamedEntered;
                GameStateMachine.EndOfFreeSpins.ParamedExited -= EndFreeSpin;
            }
        }

        protected override bool IsStickingActive(SpinResponse current, SpinResponse previous)
        {
            // Both conditions must hold. A null previous response turns sticking off even when the
            // helper reports it as active.
            return _helper.IsActive(current) && previous != null;
        }
    }
}
