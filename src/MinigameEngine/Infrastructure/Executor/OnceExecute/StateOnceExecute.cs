/*
 * Drives a state machine into a given state and reports Done after the state completes a set
 * number of passes. It listens to the state's enter action Done, or to the state's Finished event
 * when there is no enter action. Each completion goes through StateEnded, which either finishes or
 * sends the machine back to its initial state and into the target again. _iteration counts the
 * remaining passes, and a negative value is never decremented.
 */
using Monosyne.Actions;
using Monosyne.Events;
using Monosyne.Fsm;
using System.Linq;

namespace MinigameEngine.Infrastructure.Executor.OnceExecute
{
    internal class StateOnceExecute : BaseOnceExecute
    {
        protected readonly BaseState Machine;
        protected readonly AbstractState State;
        private readonly bool _isLoop;
        private int _iteration;

        public StateOnceExecute(BaseState machine, AbstractState state, bool loop, bool isInitial, int iteration) : base(isInitial)
        {
            _isLoop = loop;
            Machine = machine;
            State = state;
            _iteration = iteration;
        }

        public override void Dispose()
        {
            Unsubscribe(State);
            _iteration = 0;
            base.Dispose();
        }

        protected override void InternalStart()
        {
            // One pass is used up by this start. Iteration 2 becomes 1, so StateEnded re-enters
            // once and finishes on the second completion. Iteration 0 becomes -1 here, and -1
            // never reaches 0 again.
            if (_iteration >= 0)
            {
                _iteration--;
            }
            // Subscribed before the event is sent, so a completion raised synchronously during the
            // start is not missed.
            Subscribe(State);
            StartCore();
        }

        protected virtual void StartCore()
        {
            // Already active and still entering: this counts as a completed pass instead of
            // sending the event again.
            if (Machine.GetActiveStates().Contains(State) && State.Status == StateStatus.Entering)
            {
                StateEnded();
            }
            else
            {
                // The machine is asked to move with an event carrying the state's Id.
                Machine.SendEvent(new ParamEvent<string>(State.Id));
            }
        }

        private void ReturnToInitial()
        {
            // Only an ExclusiveState has an initial state to return to; other machines get only
            // the re-entry event.
            ExclusiveState exclusive = Machine as ExclusiveState;

            if (exclusive != null)
            {
                Machine.SendEvent(new ParamEvent<string>(exclusive.InitialState.Id));
            }

            if (_iteration != 0)
            {
                if (_iteration >= 0)
                {
                    _iteration--;
                }
                Machine.SendEvent(new ParamEvent<string>(State.Id));
            }
        }

        protected void StateEnded()
        {
            // Last pass. A looping executor switches to -1, keeps its subscription, raises Done
            // and re-enters indefinitely. A non-looping one detaches first, so later completions
            // are ignored.
            if (_iteration == 0)
            {
                if (_isLoop)
                {
                    _iteration = -1;
                }
                else
                {
                    Unsubscribe(State);
                }
                RaiseDoneEvent();
                if (_isLoop)
                {
                    ReturnToInitial();
                }
            }
            else
            {
                // Passes remain: return to the initial state and enter the target again.
                ReturnToInitial();
            }
        }

        private void Subscribe(AbstractState state)
        {
            // The handler goes on whichever signal exists at subscribe time. Unsubscribe makes the
            // same choice, so EnterAction must not change in between.
            if (state.EnterAction != null)
            {
                state.EnterAction.Done += StateEnded;
            }
            else
            {
                state.Finished += StateEnded;
            }
        }

        protected void Unsubscribe(AbstractState state)
        {
            if (state.EnterAction != null)
            {
                state.EnterAction.Done -= StateEnded;
            }
            else
            {
                state.Finished -= StateEnded;
            }
        }
    }
}
