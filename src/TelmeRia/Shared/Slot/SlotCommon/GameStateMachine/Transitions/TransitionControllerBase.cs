/*
 * The base for controllers that attach an animation to one transition. SetTransitionAction looks
 * up the transition by the subclass's index and registers BuildTransitionAction as a factory. The
 * factory is not invoked at registration.
 */
using System;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Slot;
using Monosyne.Actions.Interval;

namespace TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions
{
    public abstract class TransitionControllerBase : ITransitionController
    {
        internal abstract AbstractIntervalAction BuildTransitionAction();

        public void SetTransitionAction(IGameStateMachine stm)
        {
            TelmeRia.Core.BaseGame.GameStateMachine.Transitions.ITransition transition = stm.GetTransition(GetTransitionIndex());
            transition.SetLazyAnimation(new Func<AbstractIntervalAction>(BuildTransitionAction));
        }

        protected abstract TelmeRia.Core.BaseGame.GenericStateMachine.TransitionIndex GetTransitionIndex();
    }
}
