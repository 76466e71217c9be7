/*
 * Sends a named transition event to a state machine and reports Done when the machine posts an
 * event carrying that same name. The EventPosted listener is attached before sending, and it is
 * removed on the first match and again on Dispose.
 */
using Monosyne.Events;
using Monosyne.Fsm;

namespace MinigameEngine.Infrastructure.Executor.OnceExecute
{
    internal class TransitionOnceExecute : BaseOnceExecute
    {
        protected readonly BaseState Machine;
        protected readonly string Transition;

        public TransitionOnceExecute(BaseState machine, string transition, bool isInitial) : base(isInitial)
        {
            Machine = machine;
            Transition = transition;
        }

        public override void Dispose()
        {
            Unsubscribe();
            base.Dispose();
        }

        protected override void InternalStart()
        {
            // Subscribing first lets an event posted synchronously during SendEvent complete this
            // executor.
            Subscribe();
            StartCore();
        }

        protected virtual void StartCore()
        {
            Machine.SendEvent(new ParamEvent<string>(Transition));
        }

        protected void StateEnded(Event e)
        {
            ParamEvent<string> paramEvent = e as ParamEvent<string>;
            // Only a string-parameter event equal to the transition name counts, and other posted
            // events are ignored. Done is raised whether or not the executor is initial.
            if (paramEvent != null && paramEvent.Param == Transition)
            {
                Unsubscribe();
                RaiseDoneEvent();
            }
        }

        private void Subscribe()
        {
            // With a null machine, nothing is subscribed.
            if (Machine != null)
            {
                Machine.EventPosted += StateEnded;
            }
        }

        private void Unsubscribe()
        {
            if (Machine != null)
            {
                Machine.EventPosted -= StateEnded;
            }
        }
    }
}
