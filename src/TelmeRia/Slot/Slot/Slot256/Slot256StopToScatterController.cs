/*
 * Supplies the animation for the Stop to Scatter transition: the Scatter win-line action from the
 * factory, bound through GetTransitionIndex to StopToScatter over SpinResponse.
 */
using Monosyne.Actions.Interval;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;

namespace TelmeRia.Slot.Slot.Slot256
{
    public class Slot256StopToScatterController : TransitionControllerBase
    {
        private readonly WinLineActionFactory _actionFactory;

        public Slot256StopToScatterController(WinLineActionFactory actionFactory)
        {
            _actionFactory = actionFactory;
        }

        internal override AbstractIntervalAction BuildTransitionAction()
        {
            // Asked of the factory on every call, so nothing is held between transitions here.
            return _actionFactory.Create(WinLineActionType.Scatter);
        }

        protected override TransitionIndex GetTransitionIndex()
        {
            return TransitionIndex.FromType<StopToScatter<SpinResponse>>("Stop", "Scatter");
        }
    }
}
