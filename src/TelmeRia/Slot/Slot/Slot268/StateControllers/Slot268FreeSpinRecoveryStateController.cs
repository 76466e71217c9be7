/*
 * State controller for FreeSpinRecovery: its enter action refreshes the fake reels, wrapped as an
 * interval action the state machine can run.
 */
using TelmeRia.Shared.Slot.FakeReels;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using Monosyne.Actions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot268.StateControllers
{
    public class Slot268FreeSpinRecoveryStateController : StateMachineStateControllerBase
    {
        private readonly IFakeReelsController _fakeReelController;

        protected override string StateName
        {
            get { return "FreeSpinRecovery"; }
        }

        public Slot268FreeSpinRecoveryStateController(IFakeReelsController fakeReelController)
        {
            _fakeReelController = fakeReelController;
        }

        /// <summary>
        /// Each call returns a new action. The refresh happens when the action runs, not when it is
        /// built.
        /// </summary>
        internal override AbstractIntervalAction GetStateEnterAction()
        {
            return new FuncIntervalAction(() => _fakeReelController.UpdateFakeReels());
        }
    }
}
