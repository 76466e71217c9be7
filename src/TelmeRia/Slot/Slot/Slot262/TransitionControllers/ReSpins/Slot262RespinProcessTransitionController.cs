/*
 * Plays only the stop action on the MakeRequest to Stop transition inside the re-spins, the step
 * after each re-spin request. Unlike the transition that begins the re-spins, it shows no win
 * lines, popup or counter.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.RespinsSlot.Transitions;
using TelmeRia.Slot.Slot.Slot137;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot262.TransitionControllers.ReSpins
{
    internal class Slot262RespinProcessTransitionController : TransitionControllerBase
    {
        private readonly ISlotActionProvider _stopActionProvider;

        public Slot262RespinProcessTransitionController(ISlotActionProvider stopActionProvider)
        {
            _stopActionProvider = stopActionProvider;
        }

        internal override AbstractIntervalAction BuildTransitionAction() => _stopActionProvider.GetAction();

        protected override TransitionIndex GetTransitionIndex() =>
            TransitionIndex.FromType<MakeRequestToStopRespins<SpinResponse>>("MakeRequest", "Stop");
    }
}
