// Stand-in for the engine's Monosyne.Actions.AbstractAction: an action that begins, is stepped by the frame loop
// with the milliseconds elapsed since the last frame, and ends once.
using System;

namespace Monosyne.Actions
{
    public abstract class AbstractAction
    {
        public event Action Beginning;

        public event Action Done;

        public bool IsDone { get; private set; }

        public bool IsRunning { get; private set; }

        public virtual void Begin()
        {
            IsDone = false;
            IsRunning = true;
            Beginning?.Invoke();
        }

        /// <summary>Advances the action by one frame; true once it has ended.</summary>
        public bool Step(float elapsedTime)
        {
            if (IsDone)
            {
                return true;
            }

            if (!IsRunning)
            {
                Begin();
                if (IsDone)
                {
                    return true;
                }
            }

            if (Advance(elapsedTime))
            {
                End();
            }

            return IsDone;
        }

        protected abstract bool Advance(float elapsedTime);

        /// <summary>Ends the action now; Done is raised once.</summary>
        public virtual void End()
        {
            if (IsDone)
            {
                return;
            }

            IsDone = true;
            IsRunning = false;
            OnEnd();
            Done?.Invoke();
        }

        /// <summary>Runs before Done is raised; composites end their running children here.</summary>
        protected virtual void OnEnd()
        {
        }
    }
}
