/*
 * Keeps a registry of states keyed by their Id. It rejects duplicate ids and throws on lookups of
 * unknown ids rather than returning null.
 */
using System;
using System.Collections.Generic;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GenericStateMachine
{
    public class StateMachineStateHolder : IStateMachineStateHolder
    {
        private readonly IDictionary<string, BaseState> _states = new Dictionary<string, BaseState>();

        public void AddState(BaseState state)
        {
            // A second state with an Id already present throws instead of replacing the first.
            if (_states.ContainsKey(state.Id))
                throw new InvalidOperationException($"State with id:{state.Id} is already added");

            _states.Add(state.Id, state);
        }

        public void RemoveState(string id)
        {
            // Removing an id that was never added is silently ignored.
            _states.Remove(id);
        }

        public BaseState GetState(string id)
        {
            if(_states.TryGetValue(id, out var state))
                return state;

            throw new InvalidOperationException($"state with id:{id} not found");
        }
    }
}
