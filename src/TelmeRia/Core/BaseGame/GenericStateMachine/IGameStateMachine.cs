/*
 * Non-generic state machine API: states are looked up by id, and transitions by index or by source
 * and target names. It also has an adapter to the response-typed interface and a variant with
 * separate start and state response types.
 */
using System;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GenericStateMachine
{
    public interface IGameStateMachine : IDisposable
    {
        void DoSpin();
        void DoStop();
        AbstractState GetActiveState();
        bool ActiveStateIs(string state);
        void Resume();
        T GetState<T>(string id) where T : BaseState;
        ITransition GetTransition(TransitionIndex index);
        T GetTransition<T>(string from, string to) where T : AbstractTransition;
    }

    public interface IGameStateMachineAdapter
    {
        /// <summary>
        /// Two interfaces named IGameStateMachine exist; this returns the one in the
        /// GameStateMachine namespace, closed over SpinResponse.
        /// </summary>
        GameStateMachine.IGameStateMachine<SpinResponse> GetGameStateMachineAdapter();
    }

    public interface IGameStateMachine<in TInResponse, out TResponse> : IGameStateMachine, IDisposable
        where TInResponse : SpinResponse
        where TResponse : SpinResponse
    {
        void DoStart(TInResponse response);
        IState<TResponse> GetResponseState(string id);
    }
}
