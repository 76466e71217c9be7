/*
 * Wraps one state so that callers can attach callbacks for when the state is entered. A callback
 * waits for the state's enter action to finish if one is still running. Each method returns the
 * builder itself for chaining.
 */
using System;
using TelmeRia.Core.Actions;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Events;
using Monosyne.Ext.Utils;
using Monosyne.Fsm;
using Monosyne.Utils;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;

namespace TelmeRia.Core.BaseGame.GenericStateMachine
{
    public class StateMachineStateBuilder : IStateMachineStateBuilder
    {
        private readonly ExclusiveState _stm;
        private readonly BaseState _state;

        public StateMachineStateBuilder(ExclusiveState stm, BaseState state)
        {
            _stm = stm;
            _state = state;
        }

        public IStateMachineStateBuilder SubscribeOnEntered(Action action)
        {
            // Each call adds another handler to Entered, so subscribing the same action twice runs
            // it twice per entry.
            _state.Entered += () =>
            {
                // If the enter action is still running when Entered fires, the callback is handed
                // to SubscribeFireOnceEvent with add and remove delegates for Done. Otherwise it
                // runs at once; this includes the case where there is no enter action.
                if (_state.EnterAction != null && !_state.EnterAction.IsDone)
                {
                    EventUtils.SubscribeFireOnceEvent(e=>_state.EnterAction.Done += e, e=>_state.EnterAction.Done -= e, action);
                }
                else
                {
                    action?.Invoke();
                }
            };

            return this;
        }
    }
}
