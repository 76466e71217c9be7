/*
 * Registers the StickIcons-to-Scatter transition under the StopToScatter transition type. It
 * reuses the action of the state machine's existing stop-to-scatter transition instead of building
 * a new one.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot260.TransitionControllers
{
    public class Slot260StickIconsToScatterTransitionController : TransitionControllerBase
    {
        private readonly IGameStateMachine<SpinResponse> _stm;

        public Slot260StickIconsToScatterTransitionController(IGameStateMachine<SpinResponse> stm)
        {
            _stm = stm;
        }

        internal override AbstractIntervalAction BuildTransitionAction()
        {
            // The action is fetched from the state machine each time the transition action is
            // built.
            return _stm.GetStopToScatter().TransitionAction;
        }

        protected override TransitionIndex GetTransitionIndex()
        {
            return TransitionIndex.FromType<StopToScatter<SpinResponse>>("StickIcons", "Scatter");
        }
    }
}
