// Stand-in for the engine's Monosyne.Fsm.AbstractState: a state with an id, an optional enter action run on the
// root's frame pulse, and the events of its life (Entering, then Entered and Finished once the enter action has
// ended, Exited).
using System;
using Monosyne.Actions;
using Monosyne.Actions.Interval;

namespace Monosyne.Fsm
{
    public abstract class AbstractState
    {
        private ActionActivator _enterActivator;

        private BaseState _parentState;

        protected AbstractState(BaseState parentState)
        {
            ParentState = parentState;
        }

        public event Action Entering;

        public event Action Entered;

        public event Action Finished;

        public event Action Exited;

        public string Id { get; set; }

        /// <summary>Setting it moves the state under another parent.</summary>
        public BaseState ParentState
        {
            get => _parentState;
            set
            {
                _parentState?.RemoveChild(this);
                _parentState = value;
                _parentState?.AddChild(this);
            }
        }

        /// <summary>The top state of the machine, which carries the frame pulse and takes the events.</summary>
        public BaseState Root => ParentState == null ? this as BaseState : ParentState.Root;

        public AbstractIntervalAction EnterAction { get; set; }

        public bool IsActive { get; private set; }

        /// <summary>Entering from Entering until the enter action has ended, then Entered until the state is left.</summary>
        public StateStatus Status { get; private set; }

        /// <summary>The state with the id among the descendants.</summary>
        public virtual AbstractState FindStateById(string id)
        {
            return null;
        }

        protected internal virtual void Enter()
        {
            IsActive = true;
            Status = StateStatus.Entering;
            Entering?.Invoke();
            if (EnterAction == null)
            {
                OnEntered();
                return;
            }

            _enterActivator = new ActionActivator(Root.FramePulse, EnterAction);
            _enterActivator.Ended += OnEntered;
            _enterActivator.Start();
        }

        protected internal virtual void Exit()
        {
            if (_enterActivator != null)
            {
                _enterActivator.Ended -= OnEntered;
                _enterActivator.Stop();
                _enterActivator = null;
            }

            Status = StateStatus.None;
            IsActive = false;
            Exited?.Invoke();
        }

        private void OnEntered()
        {
            _enterActivator = null;
            Status = StateStatus.Entered;
            Entered?.Invoke();
            Finished?.Invoke();
        }
    }
}
