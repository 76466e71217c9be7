/*
 * Gives behaviors one place to add, find and replace states in the shared state holder and to
 * start transition chains from a named state. Each state method returns a new
 * StateMachineStateBuilder bound to the same state machine, and From returns a transitions builder
 * over the shared holders.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GenericStateMachine
{
    public class StateMachineBehaviorBuilder<TResponse> : IStateMachineBehaviorBuilder
        where TResponse : SpinResponse
    {
        protected readonly IStateMachineStateHolder _stateHolder;
        protected readonly IStateMachineTransitionHolder _stateMachineTransitionHolder;
        
        private readonly ResponseHolder<TResponse> _responseHolder;
        protected readonly ExclusiveState _stm;

        public StateMachineBehaviorBuilder(IStateMachineStateHolder stateHolder, IStateMachineTransitionHolder stateMachineTransitionHolder,
            ResponseHolder<TResponse> responseHolder, ExclusiveState stm)
        {
            _stm = stm;
            _stateHolder = stateHolder;
            _responseHolder = responseHolder;
            _stateMachineTransitionHolder = stateMachineTransitionHolder;
        }

        public IStateMachineStateBuilder AddResponseState(string id)
        {
            // The response state is created with the state machine and the shared response holder
            // passed in.
            var state = new ResponseState<TResponse>(_stm, id, _responseHolder);
            _stateHolder.AddState(state);
            return new StateMachineStateBuilder(_stm, state);
        }

        public IStateMachineStateBuilder AddState(BaseState state)
        {
            // Setting ParentState puts externally created states under the same state machine as
            // those made by AddResponseState.
            state.ParentState = _stm;
            _stateHolder.AddState(state);
            return new StateMachineStateBuilder(_stm, state);
        }

        public IStateMachineStateBuilder OnState(string stateId)
        {
            // Only finds states that are already added, so the behavior that adds a state must be
            // applied earlier; this is why behaviors declare RequiredBehavior.
            var state = _stateHolder.GetState(stateId);
            return new StateMachineStateBuilder(_stm, state);
        }
        
        public IStateMachineStateBuilder ReplaceState(BaseState newState)
        {
            // The state is removed by the new state's Id and the new one added in its place, so a
            // later behavior can swap out a state another behavior added. The builder returned by
            // AddState is discarded in favour of a fresh one.
            _stateHolder.RemoveState(newState.Id);
            AddState(newState);
            return new StateMachineStateBuilder(_stm, newState);
        }

         /// <summary>
         /// The source state is looked up when From is called. The transitions builder receives
         /// both the transition holder and the state holder.
         /// </summary>
         public IStateMachineTransitionsBuilder From(string name)
        {
            return new StateMachineTransitionsBuilder(_stateHolder.GetState(name), _stateMachineTransitionHolder,
                _stateHolder);
        }
    }
}
