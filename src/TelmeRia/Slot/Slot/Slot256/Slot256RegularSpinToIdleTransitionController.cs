/*
 * Supplies the animation for the RegularSpin to Idle transition: the Regular win-line action from
 * the factory, with GetTransitionIndex tying this controller to the RegularSpinToIdle transition
 * over SpinResponse.
 */
using Monosyne.Actions.Interval;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;

namespace TelmeRia.Slot.Slot.Slot256
{
    public class Slot256RegularSpinToIdleTransitionController : TransitionControllerBase
    {
        private readonly WinLineActionFactory _actionFactory;

        public Slot256RegularSpinToIdleTransitionController(WinLineActionFactory actionFactory)
        {
            _actionFactory = actionFactory;
        }

        /// <summary>
        /// The factory is asked on each call; nothing is cached here.
        /// </summary>
        internal override AbstractIntervalAction BuildTransitionAction()
        {
            return _actionFactory.Create(WinLineActionType.Regular);
        }

        protected override TransitionIndex GetTransitionIndex()
        {
            return TransitionIndex.FromType<RegularSpinToIdle<SpinResponse>>("RegularSpin", "Idle");
        }
    }
}
