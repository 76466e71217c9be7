/*
 * Base for state machine behaviors. Apply builds a new builder over the shared holders and state
 * machine, then calls ConfigureStates before ConfigureTransitions, so transitions can name states
 * this behavior has just added. Subclasses supply their type, the behaviors they require, and the
 * two configuration steps. The helpers push events into the state machine.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GenericStateMachine
{
    public abstract class StateMachineBehaviorBase<TResponse>: IStateMachineBehavior
        where TResponse : SpinResponse
    {
        protected readonly ResponseHolder<TResponse> ResponseHolder;
        
        public abstract StateMachineBehavior BehaviorType { get; }
        protected abstract IEnumerable<StateMachineBehavior> GetRequiredBehavior();
        protected abstract void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm);
        protected abstract void ConfigureTransitions(IStateMachineBehaviorBuilder builder);

        /// <summary>
        /// Calls GetRequiredBehavior on each access; GenericGameStateMachine reads this in every
        /// resolution round.
        /// </summary>
        public IEnumerable<StateMachineBehavior> RequiredBehavior => GetRequiredBehavior();

        protected StateMachineBehaviorBase(ResponseHolder<TResponse> responseHolder)
        {
            ResponseHolder = responseHolder;
        }
        

        public void Apply(ExclusiveState stm, IStateMachineStateHolder stateHolder,
            IStateMachineTransitionHolder transitionHolder)
        {
            var stateMachineBehaviorBuilder = new StateMachineBehaviorBuilder<TResponse>(
                stateHolder, transitionHolder, ResponseHolder, stm);
            
            // States must be registered first, because transition building looks its source states
            // up in the holder by name.
            ConfigureStates(stateMachineBehaviorBuilder, stm);
            ConfigureTransitions(stateMachineBehaviorBuilder);
        }

        protected void SendResponseEvent(ExclusiveState stm)
        {
            // CurrentResponse is read when the event is sent, which for entry handlers is on state
            // entry rather than at subscription time.
            stm.SendEvent(new ResponseEvent<TResponse>(ResponseHolder.CurrentResponse));
        }
        
        protected void SendSpinEvent(ExclusiveState stm)
        {
            stm.SendEvent(new SpinEvent());
        }
    }
}
