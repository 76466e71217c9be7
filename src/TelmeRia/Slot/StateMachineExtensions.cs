/*
 * Extension methods that attach animations to state-machine transitions by wrapping a factory in a
 * LazyAction instead of calling it at registration. The response-aware overloads capture the
 * transition and read CurrentResponse, and PreviousResponse where asked, only when the factory is
 * invoked. Set variants replace the existing TransitionAction, while AddSequence variants merge
 * into it, by default as a SequenceInterval.
 */
using System;
using TelmeRia.Core.Actions;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot
{
    public static class StateMachineExtensions
    {
        /// <summary>
        /// Receives the transition's existing action first and the newly created lazy action
        /// second, and returns the action that replaces both.
        /// </summary>
        public delegate AbstractIntervalAction MergeActionDelegate(AbstractIntervalAction existAction, AbstractIntervalAction createdAction);
    
        public static void SetLazyAnimation(this ITransition @this, Func<AbstractIntervalAction> actionFactory)
        {
            @this.TransitionAction = new LazyAction(actionFactory);
        }

        public static void SetLazyAnimation<TResponse>(this IResponseTransition<TResponse> @this, Func<TResponse, AbstractIntervalAction> actionFactory)
            where TResponse : SpinResponse
        {
            @this.TransitionAction = new LazyAction(() => actionFactory(@this.CurrentResponse));
        }

        public static void AddSequenceLazyAnimation<T>(this IResponseTransition<T> @this, Func<T, AbstractIntervalAction> actionFactory)
            where T : SpinResponse
        {
            AddSequenceLazyAnimation(@this, () => actionFactory(@this.CurrentResponse));
        }

        public static void AddSequenceLazyAnimation(this ITransition @this, Func<AbstractIntervalAction> actionFactory)
        {
            AddSequenceLazyAnimation(@this, actionFactory, (a, b) => new SequenceInterval(a, b));
        }

        public static void AddSequenceLazyAnimation(this ITransition @this, Func<AbstractIntervalAction> actionFactory, MergeActionDelegate insertDelegate)
        {
            var action = new LazyAction(actionFactory);

            // The first added animation becomes the action itself; later ones are merged, so three
            // calls with the default merge give SequenceInterval(SequenceInterval(a, b), c).
            if (@this.TransitionAction == null)
            {
                @this.TransitionAction = action;
            }
            else
            {
                @this.TransitionAction = insertDelegate(@this.TransitionAction, action);
            }
        }

        public static void SetLazyAnimation<TResponse>(this IResponseTransition<TResponse> @this, Func<TResponse, TResponse, AbstractIntervalAction> actionFactory) 
            where TResponse : SpinResponse
        {
            // The factory gets the current response first and the previous one second.
            @this.TransitionAction = new LazyAction(() => actionFactory(@this.CurrentResponse, @this.PreviousResponse));
        }
    }
}
