/*
 * Transition contract: source, target, action and id, an EventTest deciding whether an incoming
 * Event fires it, a Reset, and events for triggered, finished and interrupted.
 */
using System;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Actions.Interval;
using Monosyne.Events;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions
{
    public interface ITransition
    {
        event Action<Event> Triggered;
        event Action Finished;
        event Action Interrupted;

        BaseState SourceState { get; set; }
        AbstractState TargetState { get; }
        AbstractIntervalAction TransitionAction { get; set; }
        string TransitionId { get; set; }
        bool EventTest(Event e);
        void Reset();
    }
}
