/*
 * Stores transitions keyed by source id, target id and transition type. This lets one pair of
 * states carry transitions of several types, and only an exact duplicate is rejected.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GenericStateMachine
{
    public class StateMachineTransitionHolder : IStateMachineTransitionHolder
    {
        private readonly IDictionary<TransitionIndex, AbstractTransition> _transitions =
            new Dictionary<TransitionIndex, AbstractTransition>();

        public void AddTransition<T>(string from, string to, T transition) where T : AbstractTransition
        {
            // The key uses the type argument T, not the runtime type of the object. A transition
            // added as T must therefore be fetched with that same T.
            var transitionIndex = new TransitionIndex(from, to, typeof(T));
            if (_transitions.ContainsKey(transitionIndex))
                throw new InvalidOperationException($"Transition from {from} to {to} already added");

            _transitions.Add(transitionIndex, transition);
        }

        public void RemoveTransition(TransitionIndex transitionIndex)
        {
            // Removing an absent index is ignored.
            _transitions.Remove(transitionIndex);
        }

        public T GetTransition<T>(string from, string to) where T : AbstractTransition
        {
            var transitionIndex = new TransitionIndex(from, to, typeof(T));
            return GetTransition<T>(transitionIndex);
        }

        public ITransition GetTransition(TransitionIndex index)
        {
            // The index already carries its type, so passing AbstractTransition here only widens
            // the cast and does not change the lookup.
            return (ITransition) GetTransition<AbstractTransition>(index);
        }

        private T GetTransition<T>(TransitionIndex index) where T : AbstractTransition
        {
            if (_transitions.TryGetValue(index, out var transition))
            {
                return (T) transition;
            }

            // A missing key throws InvalidCastException. A stored value that does not match T
            // fails at the cast above.
            throw new InvalidCastException($"transition from {index.From} to {index.To} not found");
        }
    }
}
