/*
 * Supplies the animation for the Stop to FreeSpin transition: the FreeSpin win-line action from
 * the factory, with GetTransitionIndex binding it to StopToFreeSpin over SpinResponse.
 */
using Monosyne.Actions.Interval;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;

namespace TelmeRia.Slot.Slot.Slot256
{
    public class Slot256StopToFreeSpinTransitionController : TransitionControllerBase
    {
        private readonly WinLineActionFactory _actionFactory;

        public Slot256StopToFreeSpinTransitionController(WinLineActionFactory actionFactory)
        {
            _actionFactory = actionFactory;
        }

        internal override AbstractIntervalAction BuildTransitionAction()
        {
            // Nothing is cached here; the factory is asked on each call.
            return _actionFactory.Create(WinLineActionType.FreeSpin);
        }

        protected override TransitionIndex GetTransitionIndex()
        {
            return TransitionIndex.FromType<StopToFreeSpin<SpinResponse>>("Stop", "FreeSpin");
        }
    }
}
