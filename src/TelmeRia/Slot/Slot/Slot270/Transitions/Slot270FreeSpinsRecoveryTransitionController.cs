/*
 * Builds the action run on the InitToFreeSpinRecovery transition from InitGame to
 * FreeSpinRecovery. The fake reels are refreshed first, then the scene switches to free-spin
 * presentation, with no popup in between.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.FakeReels;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using Monosyne.Actions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot270.Transitions
{
    internal class Slot270FreeSpinsRecoveryTransitionController : TransitionControllerBase
    {
        private readonly ISlotSwitcherController _slotSwitcher;
        private readonly IFakeReelsController _fakeReelsController;
        
        public Slot270FreeSpinsRecoveryTransitionController(ISlotSwitcherController slotSwitcher, IFakeReelsController fakeReelsController)
        {
            _slotSwitcher = slotSwitcher;
            _fakeReelsController = fakeReelsController;
        }
        
        internal override AbstractIntervalAction BuildTransitionAction()
        {
            // Both steps are plain synchronous calls wrapped as interval actions.
            var switchToFreeSpins = new FuncIntervalAction(_slotSwitcher.SwitchToFreeSpins, true);
            var showFakeReels = new FuncIntervalAction(_fakeReelsController.UpdateFakeReels, true);
            // The sequence order decides what runs first: the fake reels update before the switch,
            // even though the switch action is declared first.
            return new SequenceInterval(showFakeReels, switchToFreeSpins);
        }
        protected override TransitionIndex GetTransitionIndex() => TransitionIndex.FromType<InitToFreeSpinRecovery<SpinResponse>>("InitGame", "FreeSpinRecovery");
    }
}
