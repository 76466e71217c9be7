/*
 * Transition controllers that reuse another controller's action for a different transition.
 * BuildTransitionAction forwards to the reference controller, while GetTransitionIndex returns the
 * index given here. The generic form only narrows the reference controller's type to T.
 */
namespace TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions
{
    public class ReferenceTransitionController<T> : ReferenceTransitionController
        where T : TransitionControllerBase
    {
        public ReferenceTransitionController(T referenceController, TelmeRia.Core.BaseGame.GenericStateMachine.TransitionIndex index) : base(referenceController, index)
        {
        }
    }

    public class ReferenceTransitionController : TransitionControllerBase
    {
        private readonly TransitionControllerBase _referenceController;
        private readonly TelmeRia.Core.BaseGame.GenericStateMachine.TransitionIndex _index;

        public ReferenceTransitionController(TransitionControllerBase referenceController, TelmeRia.Core.BaseGame.GenericStateMachine.TransitionIndex index)
        {
            _referenceController = referenceController;
            _index = index;
        }

        internal override Monosyne.Actions.Interval.AbstractIntervalAction BuildTransitionAction()
        {
            // Example: a ReferenceTransitionController built from controller A and index Y makes
            // transition Y animate with whatever A builds. A still installs itself on its own
            // index.
            return _referenceController.BuildTransitionAction();
        }

        protected override TelmeRia.Core.BaseGame.GenericStateMachine.TransitionIndex GetTransitionIndex()
        {
            return _index;
        }
    }
}
