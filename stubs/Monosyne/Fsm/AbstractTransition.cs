// Stand-in for the engine's Monosyne.Fsm.AbstractTransition: leads from its source state to its target state when
// EventTest accepts an event; its Action runs on the frame pulse between leaving and entering.
using System;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Events;

namespace Monosyne.Fsm
{
    public abstract class AbstractTransition
    {
        private ActionActivator _activator;
        private Action _onFinished;

        protected AbstractTransition(AbstractState targetState, BaseState sourceState = null)
        {
            TargetState = targetState;
            SourceState = sourceState;
        }

        public event Action<Event> Triggered;

        public event Action Finished;

        public event Action Interrupted;

        public string Id { get; set; }

        private BaseState _sourceState;

        public BaseState SourceState
        {
            get => _sourceState;
            set
            {
                if (_sourceState != null && _sourceState != value)
                {
                    _sourceState.Transitions.Remove(this);
                }

                _sourceState = value;
            }
        }

        public AbstractState TargetState { get; }

        public AbstractIntervalAction Action { get; set; }

        public bool IsRunning => _activator != null;

        public abstract bool EventTest(Event e);

        /// <summary>Returns the transition to its initial state so it can fire again.</summary>
        public virtual void Reset()
        {
            if (_activator != null)
            {
                Interrupt();
            }
        }

        internal void Trigger(Event e)
        {
            Triggered?.Invoke(e);
        }

        internal void Run(IFramePulse framePulse, Action onFinished)
        {
            _onFinished = onFinished;
            if (Action == null)
            {
                Complete();
                return;
            }

            _activator = new ActionActivator(framePulse, Action);
            _activator.Ended += Complete;
            _activator.Start();
        }

        internal void Interrupt()
        {
            if (_activator == null)
            {
                return;
            }

            _activator.Ended -= Complete;
            _activator.Stop();
            _activator = null;
            Interrupted?.Invoke();
        }

        private void Complete()
        {
            _activator = null;
            OnFinished();
            var onFinished = _onFinished;
            _onFinished = null;
            onFinished?.Invoke();
        }

        /// <summary>Enters the target state, then raises Finished.</summary>
        protected virtual void OnFinished()
        {
            BaseState.EnterState(TargetState);
            Finished?.Invoke();
        }
    }
}
