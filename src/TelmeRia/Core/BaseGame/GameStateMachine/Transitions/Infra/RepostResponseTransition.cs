/*
 * Base for response-driven transitions that emit a follow-up event once they finish. EventTest
 * accepts only a ResponseEvent of the matching response type and then defers to the subclass
 * predicate. RepostTransition.OnFinished then calls RepostEvent, which by default resends the
 * holder's current response to the root state. Subclasses override it to send a SpinEvent or a
 * StopEvent instead.
 */
using System;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Events;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra
{
    public abstract class RepostResponseTransition<TResponse> : RepostTransition, IResponseTransition<TResponse>, ITransition where TResponse : SpinResponse
    {
        private readonly ResponseHolder<TResponse> _responseHolder;

        /// <summary>
        /// These are read through the holder on every access, so they reflect whatever the shared
        /// holder contains at evaluation time.
        /// </summary>
        public TResponse CurrentResponse => _responseHolder.CurrentResponse;
        public TResponse PreviousResponse => _responseHolder.PreviousResponse;

        protected RepostResponseTransition(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState)
        {
            _responseHolder = responseHolder;
        }

        protected override void RepostEvent()
        {
            SourceState.Root.SendEvent(new ResponseEvent<TResponse>(CurrentResponse));
        }

        public override bool EventTest(Event e)
        {
            return e is ResponseEvent<TResponse> re && ResponseEventTest(re);
        }

        protected abstract bool ResponseEventTest(ResponseEvent<TResponse> re);

        /// <summary>
        /// The explicit ITransition members forward to the inherited events and properties.
        /// </summary>
        event Action<Event> ITransition.Triggered
        {
            add { Triggered += value; }
            remove { Triggered -= value; }
        }

        event Action ITransition.Finished
        {
            add { Finished += value; }
            remove { Finished -= value; }
        }

        event Action ITransition.Interrupted
        {
            add { Interrupted += value; }
            remove { Interrupted -= value; }
        }

        BaseState ITransition.SourceState
        {
            get { return SourceState; }
            set { SourceState = value; }
        }

        AbstractState ITransition.TargetState
        {
            get { return TargetState; }
        }
    }
}
