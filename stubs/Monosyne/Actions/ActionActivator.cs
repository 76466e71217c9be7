// Stand-in for the engine's Monosyne.Actions.ActionActivator: runs one action on the frame pulse. The
// action begins on the first frame after Start and is stepped with each frame's elapsed milliseconds.
using System;

namespace Monosyne.Actions
{
    public class ActionActivator
    {
        private readonly IFramePulse _framePulse;
        private bool _begun;

        public ActionActivator(IFramePulse framePulse, AbstractAction action = null)
        {
            _framePulse = framePulse;
            Action = action;
        }

        /// <summary>Raised when the action has ended, by itself or through End.</summary>
        public event Action Ended;

        public AbstractAction Action { get; set; }

        public bool Started { get; private set; }

        /// <summary>While true the frames do not step the action.</summary>
        public bool Pause { get; set; }

        public void Start(AbstractAction action)
        {
            Action = action;
            Start();
        }

        public void Start()
        {
            Detach();
            _begun = false;
            Started = true;
            if (Action != null)
            {
                _framePulse.FramePulsate += OnFrame;
            }
        }

        /// <summary>Stops stepping the action and leaves it where it is.</summary>
        public void Stop()
        {
            Detach();
        }

        /// <summary>Ends the action now and reports it ended.</summary>
        public void End()
        {
            if (!Started)
            {
                return;
            }

            if (_begun && Action != null)
            {
                Action.End();
            }

            Finish();
        }

        private void OnFrame(float elapsedTime)
        {
            if (Pause)
            {
                return;
            }

            if (!_begun)
            {
                _begun = true;
                Action.Begin();
            }
            else
            {
                Action.Step(elapsedTime);
            }

            if (Action.IsDone)
            {
                Finish();
            }
        }

        private void Finish()
        {
            Detach();
            Ended?.Invoke();
        }

        private void Detach()
        {
            _framePulse.FramePulsate -= OnFrame;
            Started = false;
        }
    }
}
