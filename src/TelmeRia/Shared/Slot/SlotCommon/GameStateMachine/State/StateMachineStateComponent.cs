/*
 * Installs state enter actions on a game state machine. During Initialize, the component hands the
 * machine to every injected controller. Each controller finds its state by name and sets that
 * state's EnterAction.
 */
using System.Collections.Generic;
using TelmeRia.Core.Actions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Slot.Components;
using Monosyne.Fsm;

namespace TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State
{
    public class StateMachineStateComponent : SlotComponent
    {
        private readonly IGameStateMachine _stm;
        private readonly IEnumerable<IStateMachineStateController> _stateControllers;

        public StateMachineStateComponent(IGameStateMachine stm, IEnumerable<IStateMachineStateController> stateControllers)
        {
            _stm = stm;
            _stateControllers = stateControllers;
        }

        public override void Initialize()
        {
            base.Initialize();

            foreach (IStateMachineStateController controller in _stateControllers)
            {
                controller.SetStateEnterAction(_stm);
            }
        }
    }

    public abstract class StateMachineStateControllerBase : IStateMachineStateController
    {
        protected abstract string StateName { get; }

        /// <summary>
        /// Builds the action run on entering the state. LazyAction calls it later, not at the
        /// moment the action is installed.
        /// </summary>
        internal abstract Monosyne.Actions.Interval.AbstractIntervalAction GetStateEnterAction();

        public void SetStateEnterAction(IGameStateMachine stm)
        {
            BaseState state = stm.GetState<BaseState>(StateName);
            // The method itself is passed, not its result, so GetStateEnterAction is not invoked
            // during Initialize.
            state.EnterAction = new Monosyne.Actions.Interval.LazyAction(GetStateEnterAction);
        }
    }
}
