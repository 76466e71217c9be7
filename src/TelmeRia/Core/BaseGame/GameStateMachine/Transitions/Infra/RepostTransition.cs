/*
 * A transition that posts an extra event when it finishes.
 */
using Monosyne.Events;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra
{
    public abstract class RepostTransition : TransitionBase
    {
        protected RepostTransition(AbstractState targetState) : base(targetState)
        {
        }

        protected override void OnFinished()
        {
            // The base handling runs first, so the reposted event is sent only after the
            // transition has done its own finishing work.
            base.OnFinished();
            RepostEvent();
        }

        protected abstract void RepostEvent();
    }
}
