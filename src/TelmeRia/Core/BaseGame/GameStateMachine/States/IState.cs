/*
 * Common state contract: entering, entered and exited events in forms with and without the two
 * responses, an entry interval action, and transition registration. Covariance is allowed because
 * TResponse appears only in event delegates.
 */
using System;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Actions.Interval;
using Monosyne.Events;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.States
{
    public interface IState<out TResponse> where TResponse : SpinResponse
    {
        event Action<TResponse, TResponse> ParamedEntering;
        event Action<TResponse, TResponse> ParamedEntered;
        event Action<TResponse, TResponse> ParamedExited;
        event Action Entered;
        event Action Entering;
        event Action Exited;

        AbstractIntervalAction StateEnterAction { get; set; }
        void AddTransition(AbstractTransition transition);
    }
}
