/*
 * Edits the outgoing transitions of one source state. It resolves target ids through the state
 * holder and registers each new transition both in the shared transition holder and on the state
 * itself. It can also remove, re-add or reopen existing transitions. Per-transition builders
 * receive this object, so their Then resumes here. Target states must be added to the state holder
 * first, because unknown ids throw.
 */
using System;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GenericStateMachine
{
    public class StateMachineTransitionsBuilder : IStateMachineTransitionsBuilder
    {
        private readonly BaseState _state;
        private readonly IStateMachineTransitionHolder _transitionHolder;
        private readonly IStateMachineStateHolder _stateHolder;

        public StateMachineTransitionsBuilder(BaseState state, IStateMachineTransitionHolder transitionHolder, IStateMachineStateHolder stateHolder)
        {
            _state = state;
            _transitionHolder = transitionHolder;
            _stateHolder = stateHolder;
        }

        public IStateMachineTransitionsBuilder MakeTransitionTo<T>(string targetState, Func<BaseState, T> transitionFactory) where T : AbstractTransition
        {
            var target = _stateHolder.GetState(targetState);
            // The factory receives the resolved target state object, not the id.
            var transition = transitionFactory.Invoke(target);
            // The holder is updated before the state. A duplicate with the same source, target and
            // T throws here, leaving the state untouched.
            _transitionHolder.AddTransition(_state.Id, target.Id, transition);
            _state.AddTransition(transition);

            return this;
        }

        public IStateMachineTransitionBuilder<T> BuildTransitionTo<T>(string targetState, Func<BaseState, T> transitionFactory) where T : AbstractTransition
        {
            var target = _stateHolder.GetState(targetState);
            var transition = transitionFactory.Invoke(target);
            _transitionHolder.AddTransition(_state.Id, target.Id, transition);
            _state.AddTransition(transition);

            // Same registration as MakeTransitionTo, but it returns a builder for further
            // configuration of the new transition.
            return new StateMachineTransitionBuilder<T>(this, _transitionHolder, transition);
        }

        public IStateMachineTransitionsBuilder RemoveTransitionTo<T>(string targetState) where T : AbstractTransition
        {
            RemoveTransitionInternal<T>(targetState);

            return this;
        }

        public IStateMachineTransitionsBuilder RefreshTransitionTo<T>(string targetState) where T : AbstractTransition
        {
            // Detaches the existing instance and re-adds that same object. The factory ignores its
            // argument and returns it, so the transition is registered again under the same key.
            var transition = RemoveTransitionInternal<T>(targetState);
            return MakeTransitionTo(targetState, t => transition);
        }

        public IStateMachineTransitionBuilder<T> OnTransition<T>(string targetState) where T : AbstractTransition
        {
            var target = _stateHolder.GetState(targetState);
            // Only looks up an existing transition of type T and throws if there is none; nothing
            // is added.
            var transition = _transitionHolder.GetTransition<T>(_state.Id, target.Id);
            return new StateMachineTransitionBuilder<T>(this, _transitionHolder, transition);
        }

        private T RemoveTransitionInternal<T>(string targetState) where T : AbstractTransition
        {
            var index = TransitionIndex.FromType<T>(_state.Id, targetState);
            // The lookup throws when no matching transition exists, so in that case SourceState is
            // not cleared and nothing is removed.
            var transition = _transitionHolder.GetTransition<T>(_state.Id, targetState);
            // Clears the back-reference before the holder entry is dropped.
            transition.SourceState = null;
            _transitionHolder.RemoveTransition(index);

            return transition;
        }
    }
}
