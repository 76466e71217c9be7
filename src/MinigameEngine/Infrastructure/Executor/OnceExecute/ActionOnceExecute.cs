using Monosyne.Actions;
using Monosyne.Components;

namespace MinigameEngine.Infrastructure.Executor.OnceExecute
{
    /// <summary>
    /// Plays an engine action on the scene's frame loop; an initial step reports Done when the
    /// action has ended.
    /// </summary>
    internal class ActionOnceExecute : BaseOnceExecute
    {
        private readonly AbstractAction _action;
        private readonly GameComponent _scene;
        private ActionActivator _activator;

        public ActionOnceExecute(AbstractAction action, GameComponent scene, bool isInitial) : base(isInitial)
        {
            _action = action;
            _scene = scene;
        }

        protected override void InternalStart()
        {
            _activator = new ActionActivator(_scene.Game.FramePulse, _action);
            _activator.Ended += OnActionEnded;
            _activator.Start();
        }

        private void OnActionEnded()
        {
            _activator.Ended -= OnActionEnded;
            if (IsInitial)
            {
                RaiseDoneEvent();
            }
        }

        /// <summary>
        /// Stops an action that is still running, where it stands.
        /// </summary>
        public override void Dispose()
        {
            if (_activator != null)
            {
                _activator.Ended -= OnActionEnded;
                _activator.Stop();
                _activator = null;
            }

            base.Dispose();
        }
    }
}
