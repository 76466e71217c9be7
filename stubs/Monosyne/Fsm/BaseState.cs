// Stand-in for the engine's Monosyne.Fsm.BaseState: a state that holds child states and transitions. Events sent
// to any state go to the root, which hands them to the active states, the deepest first; the first transition that
// accepts an event leaves its source state, runs its action on the frame pulse, then enters its target. Events
// that come while a transition runs wait for it. A machine with no transitions at all is one of a loaded scene,
// whose states live in the scene file that is not read here: its child state of a name is made when first looked
// up or named by an event (ParamEvent<string>), which enters it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Events;

namespace Monosyne.Fsm
{
    public class BaseState : AbstractState
    {
        private readonly List<AbstractState> _children = new List<AbstractState>();
        private readonly List<AbstractTransition> _transitions = new List<AbstractTransition>();
        private readonly Queue<Event> _pendingEvents = new Queue<Event>();
        private AbstractTransition _runningTransition;
        private IFramePulse _framePulse;

        public BaseState(BaseState parentState = null) : base(parentState)
        {
        }

        /// <summary>Raised by the root for every event sent to the machine.</summary>
        public event Action<Event> EventPosted;

        /// <summary>The frame pulse that runs the actions; set on the root, read from it by every state.</summary>
        public IFramePulse FramePulse
        {
            get => ParentState == null ? _framePulse : Root.FramePulse;
            set => _framePulse = value;
        }

        public IList<AbstractState> Children => _children;

        public IList<AbstractTransition> Transitions => _transitions;

        public bool IsStarted { get; private set; }

        internal void AddChild(AbstractState child)
        {
            _children.Add(child);
        }

        internal void RemoveChild(AbstractState child)
        {
            _children.Remove(child);
        }

        public void AddTransition(AbstractTransition transition)
        {
            transition.SourceState = this;
            _transitions.Add(transition);
        }

        /// <summary>Enters the machine from the root.</summary>
        public void Start()
        {
            if (IsStarted)
            {
                return;
            }

            IsStarted = true;
            Enter();
        }

        /// <summary>Leaves every active state and enters the machine again from its initial state.</summary>
        public void Restart()
        {
            Stop();
            Start();
        }

        /// <summary>Leaves every active state; a later Start enters from the initial state again.</summary>
        public void Stop()
        {
            if (!IsStarted)
            {
                return;
            }

            IsStarted = false;
            _pendingEvents.Clear();
            _runningTransition?.Interrupt();
            _runningTransition = null;
            Exit();
        }

        public override AbstractState FindStateById(string id)
        {
            foreach (var child in _children)
            {
                if (child.Id == id)
                {
                    return child;
                }

                var found = (child as BaseState)?.FindStateById(id);
                if (found != null)
                {
                    return found;
                }
            }

            if (ParentState == null && !HasTransitions())
            {
                return new BaseState(this) {Id = id, EnterAction = FramePulse == null ? null : new EmptyIntervalAction()};
            }

            return null;
        }

        /// <summary>The state of that id when it is of the type; null otherwise.</summary>
        public T FindStateById<T>(string id) where T : AbstractState
        {
            return FindStateById(id) as T;
        }

        /// <summary>True while a transition runs, events wait for one, or an active state is still entering.</summary>
        public bool IsBusy
        {
            get
            {
                var root = Root;
                return root._runningTransition != null || root._pendingEvents.Count > 0 ||
                       root.GetActiveStates().Any(s => s.Status == StateStatus.Entering);
            }
        }

        /// <summary>Finishes on the first frame the machine is not busy, at once if it is not busy now.</summary>
        public Task WaitIdleAsync(CancellationToken cancellationToken = default)
        {
            var framePulse = FramePulse;
            if (!IsBusy || framePulse == null)
            {
                return Task.CompletedTask;
            }

            var completion = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            CancellationTokenRegistration registration = default;
            Action<float> onFrame = null;
            onFrame = elapsed =>
            {
                if (IsBusy)
                {
                    return;
                }

                framePulse.FramePulsate -= onFrame;
                registration.Dispose();
                completion.TrySetResult(true);
            };
            framePulse.FramePulsate += onFrame;
            registration = cancellationToken.Register(() =>
            {
                framePulse.FramePulsate -= onFrame;
                completion.TrySetCanceled(cancellationToken);
            });
            return completion.Task;
        }

        /// <summary>The active child, then its active child, and so on.</summary>
        public IList<AbstractState> GetActiveStates()
        {
            var result = new List<AbstractState>();
            var state = this;
            while (state != null)
            {
                var active = state._children.FirstOrDefault(c => c.IsActive);
                if (active == null)
                {
                    break;
                }

                result.Add(active);
                state = active as BaseState;
            }

            return result;
        }

        /// <summary>Sends the named event, a ParamEvent&lt;string&gt;.</summary>
        public void SendEvent(string eventName)
        {
            SendEvent(new ParamEvent<string>(eventName));
        }

        public void SendEvent(Event e)
        {
            var root = Root;
            if (root != this)
            {
                root.SendEvent(e);
                return;
            }

            EventPosted?.Invoke(e);
            if (_runningTransition != null)
            {
                _pendingEvents.Enqueue(e);
                return;
            }

            Dispatch(e);
        }

        private void Dispatch(Event e)
        {
            var active = GetActiveStates();
            active.Reverse();
            active.Add(this);
            foreach (var state in active.OfType<BaseState>().Where(s => s.IsActive))
            {
                var transition = state._transitions.FirstOrDefault(t => t.EventTest(e));
                if (transition != null)
                {
                    Fire(transition, e);
                    return;
                }
            }

            if (e is ParamEvent<string> named && !HasTransitions())
            {
                IsStarted = true;
                EnterState(FindStateById(named.Param));
            }
        }

        private bool HasTransitions()
        {
            return _transitions.Count > 0 || _children.OfType<BaseState>().Any(c => c.HasTransitions());
        }

        private void Fire(AbstractTransition transition, Event e)
        {
            _runningTransition = transition;
            var source = transition.SourceState;
            transition.Trigger(e);
            if (source.ParentState == null)
            {
                source.ExitChildren();
            }
            else
            {
                source.Exit();
            }

            transition.Run(FramePulse, () => OnTransitionFinished(transition));
        }

        private void OnTransitionFinished(AbstractTransition transition)
        {
            if (_runningTransition == transition)
            {
                _runningTransition = null;
            }

            while (_runningTransition == null && _pendingEvents.Count > 0)
            {
                Dispatch(_pendingEvents.Dequeue());
            }
        }

        /// <summary>Makes the target the active child of its parent, activating the parents that are not active yet.</summary>
        internal static void EnterState(AbstractState target)
        {
            var parent = target.ParentState;
            if (parent != null)
            {
                parent.Activate();
                parent.ExitChildren();
            }

            target.Enter();
        }

        private void Activate()
        {
            if (IsActive)
            {
                return;
            }

            if (ParentState != null)
            {
                ParentState.Activate();
                ParentState.ExitChildren();
            }

            base.Enter();
        }

        protected internal override void Enter()
        {
            base.Enter();
            var initial = GetInitialState();
            if (initial != null)
            {
                initial.Enter();
            }
        }

        protected virtual AbstractState GetInitialState()
        {
            return null;
        }

        protected internal override void Exit()
        {
            ExitChildren();
            base.Exit();
        }

        internal void ExitChildren()
        {
            foreach (var child in _children.Where(c => c.IsActive).ToList())
            {
                child.Exit();
            }
        }
    }
}
