using System;

namespace MinigameEngine.Infrastructure.Executor.OnceExecute
{
    /// <summary>
    /// Base of the one-shot steps: Start runs the step once; a step built as initial is the one
    /// its group waits for and raises Done when it ends.
    /// </summary>
    public abstract class BaseOnceExecute : IOnceExecute
    {
        protected BaseOnceExecute(bool isInitial)
        {
            IsInitial = isInitial;
        }

        public event EventHandler Done;

        public bool IsInitial { get; }

        public string SharedArea { get; set; }

        public void Start()
        {
            InternalStart();
        }

        protected abstract void InternalStart();

        protected void RaiseDoneEvent()
        {
            Done?.Invoke(this, EventArgs.Empty);
        }

        public virtual void Dispose()
        {
            Done = null;
        }
    }
}
