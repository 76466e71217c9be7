/*
 * Runs an interval action on a scene's frame pulse and holds a caller's awaiter open until that
 * action reports Done. Only one action is tracked at a time: Start replaces the tracked activator
 * and awaiter, and ActionOnDone clears both. IsAnimationStarted reports whether the current
 * activator exists and has started.
 */
using System.Threading;
using TelmeRia.Core;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Components
{
    internal class RunnerActionActivator
    {
        private readonly GameComponent _scene;
        private CancellationToken _cancellationToken;
        private Awaiter<bool> _animationAwaiter;
        private ActionActivator _animationActivator;

        public RunnerActionActivator(GameComponent scene, CancellationToken cancellationToken)
        {
            _scene = scene;
            _cancellationToken = cancellationToken;
        }

        /// <summary>
        /// This is false once ActionOnDone has run, because that handler sets the activator to
        /// null.
        /// </summary>
        public bool IsAnimationStarted => _animationActivator != null && _animationActivator.Started;

        /// <summary>
        /// AddRef keeps the caller's awaiter pending until the action finishes. Starting again
        /// before Done fires unhooks the earlier action and releases the earlier awaiter.
        /// </summary>
        public void Start(AbstractIntervalAction action, Awaiter<bool> awaiter)
        {
            if (_animationActivator != null)
                ActionOnDone();
            _animationAwaiter = awaiter;
            _animationAwaiter.AddRef();
            // The activator is driven by the scene's frame pulse, so the action advances with that
            // scene's frames.
            _animationActivator = new ActionActivator(_scene.GetFramePulse(), action);
            // The Done handler is attached before Start so that an action finishing at once still
            // releases the awaiter.
            _animationActivator.Action.Done += ActionOnDone;
            _animationActivator.Start();
        }

        /// <summary>
        /// The handler is detached while the activator reference is still valid, and only then are
        /// the fields cleared. If Done fired again after this, the null fields would make the
        /// handler fail, which is why it must be removed first.
        /// </summary>
        private void ActionOnDone()
        {
            _animationActivator.Action.Done -= ActionOnDone;
            _animationActivator = null;
            _animationAwaiter.Release();
            _animationAwaiter = null;
        }
    }
}
