/*
 * Stores states, with adding, lookup and removal by string id.
 */
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GenericStateMachine
{
    public interface IStateMachineStateHolder
    {
        void AddState(BaseState state);
        void RemoveState(string id);
        BaseState GetState(string id);
    }
}
