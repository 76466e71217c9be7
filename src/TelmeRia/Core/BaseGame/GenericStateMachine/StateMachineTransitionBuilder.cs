/*
 * Configures one transition that is already registered, through chained calls. Then hands control
 * back to the transitions builder of the source state. It can make this transition borrow the
 * action of another transition, found in the shared holder by the given source, this transition's
 * target and a transition type.
 */
using System;
using TelmeRia.Core.Actions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using Monosyne.Events;
using Monosyne.Fsm;
using Monosyne.Actions.Interval;

namespace TelmeRia.Core.BaseGame.GenericStateMachine
{
    public class StateMachineTransitionBuilder<T> : IStateMachineTransitionBuilder<T> where T : AbstractTransition
    {
        private readonly IStateMachineTransitionsBuilder _builder;
        private readonly IStateMachineTransitionHolder _transitionHolder;
        private readonly T _transition;

        public StateMachineTransitionBuilder(IStateMachineTransitionsBuilder builder, IStateMachineTransitionHolder transitionHolder, T transition)
        {
            _builder = builder;
            _transitionHolder = transitionHolder;
            _transition = transition;
        }

        public IStateMachineTransitionBuilder<T> TakingActionFrom(string sourceState)
        {
            return TakingActionFromOther<T>(sourceState);
        }

        public IStateMachineTransitionBuilder<T> TakingActionFromOther<TTransition>(string sourceState) where TTransition : AbstractTransition
        {
            // The index pairs the given source with this transition's own target. The borrowed
            // transition must therefore lead to the same target and be registered under
            // TTransition, or the holder throws.
            var transitionIndex = TransitionIndex.FromType<TTransition>(sourceState, _transition.TargetState.Id);
            var originalTransition = _transitionHolder.GetTransition(transitionIndex);
            // Replaces any existing Action with a LazyAction built from a delegate that reads
            // originalTransition.TransitionAction, instead of a value read at this point.
            _transition.Action = new LazyAction(() => originalTransition.TransitionAction);

            return this;
        }

        public IStateMachineTransitionBuilder<T> SubscribeOnTriggered(Action<Event> action)
        {
            // Handlers accumulate, and each call adds one more.
            _transition.Triggered += action;
            return this;
        }

        public IStateMachineTransitionsBuilder Then()
        {
            return _builder;
        }
    }
}
