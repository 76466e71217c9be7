/*
 * Fluent builder for state machines. The behavior builder adds, selects or replaces states and
 * opens a source state for transitions. The transitions builder adds, removes, refreshes or
 * selects transitions to named targets. The single-transition builder configures one transition,
 * and Then returns to the transitions builder for more chaining.
 */
using System;
using Monosyne.Fsm;
using Monosyne.Events;

namespace TelmeRia.Core.BaseGame.GenericStateMachine
{
    public interface IStateMachineBehaviorBuilder
    {
        IStateMachineStateBuilder AddResponseState(string id);
        IStateMachineStateBuilder AddState(BaseState state);
        IStateMachineStateBuilder OnState(string state);
        IStateMachineStateBuilder ReplaceState(BaseState newState);
        IStateMachineTransitionsBuilder From(string name);
    }

    public interface IStateMachineStateBuilder
    {
        IStateMachineStateBuilder SubscribeOnEntered(Action action);
    }

    public interface IStateMachineTransitionsBuilder
    {
        /// <summary>
        /// MakeTransitionTo returns the transitions builder so further targets can be chained,
        /// while BuildTransitionTo returns a builder for the new transition itself; both take a
        /// factory that receives a BaseState.
        /// </summary>
        IStateMachineTransitionsBuilder MakeTransitionTo<T>(string targetState,
            Func<BaseState, T> transitionFactory)
            where T : AbstractTransition;

        IStateMachineTransitionBuilder<T> BuildTransitionTo<T>(string targetState,
            Func<BaseState, T> transitionFactory)
            where T : AbstractTransition;

        IStateMachineTransitionsBuilder RemoveTransitionTo<T>(string targetState)
            where T : AbstractTransition;

        IStateMachineTransitionsBuilder RefreshTransitionTo<T>(string targetState)
            where T : AbstractTransition;

        IStateMachineTransitionBuilder<T> OnTransition<T>(string targetState)
            where T : AbstractTransition;
    }

    public interface IStateMachineTransitionBuilder<T> where T : AbstractTransition
    {
        IStateMachineTransitionBuilder<T> TakingActionFrom(string sourceState);

        IStateMachineTransitionBuilder<T> TakingActionFromOther<TTransition>(string sourceState)
            where TTransition : AbstractTransition;

        IStateMachineTransitionBuilder<T> SubscribeOnTriggered(Action<Event> action);
        IStateMachineTransitionsBuilder Then();
    }
}
