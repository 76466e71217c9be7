/*
 * Base for this state machine's transitions that adds ITransition on top of Monosyne's
 * AbstractTransition. Explicit members forward ITransition's events and source and target states
 * to the inherited ones. Public properties expose the inherited Action and Id under other names.
 */
using System;
using Monosyne.Actions.Interval;
using Monosyne.Events;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions
{
    public abstract class TransitionBase : AbstractTransition, ITransition
    {
        /// <summary>
        /// The source state is optional and defaults to null. It can be assigned later through
        /// ITransition.SourceState.
        /// </summary>
        protected TransitionBase(AbstractState targetState, BaseState sourceState = null) : base(targetState, sourceState)
        {
        }

        event Action<Event> ITransition.Triggered
        {
            add { Triggered += value; }
            remove { Triggered -= value; }

        }

        event Action ITransition.Finished
        {
            add { Finished += value; }
            remove { Finished -= value; }
        }

        event Action ITransition.Interrupted
        {
            add { Interrupted += value; }
            remove { Interrupted -= value; }
        }

        public AbstractIntervalAction TransitionAction
        {
            get { return Action; }
            set { Action = value; }
        }

        BaseState ITransition.SourceState
        {
            get { return SourceState; }
            set { SourceState = value; }
        }

        AbstractState ITransition.TargetState
        {
            get { return TargetState;}
        }

        public string TransitionId
        {
            get { return Id; }
            set { Id = value; }
        }
    }
}
