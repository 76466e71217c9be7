/*
 * Wraps a delegate as an executor: starting runs it synchronously and, when the instance is
 * initial, reports Done right after.
 */
using System;

namespace MinigameEngine.Infrastructure.Executor.OnceExecute
{
    internal class SimpleActionOnceExecute : BaseOnceExecute
    {
        private Action _action;

        public SimpleActionOnceExecute(Action action, bool isInitial) : base(isInitial)
        {
            _action = action;
        }

        protected override void InternalStart()
        {
            if (_action != null)
            {
                _action();
            }
            if (IsInitial)
            {
                RaiseDoneEvent();
            }
        }

        public override void Dispose()
        {
            // After disposal, InternalStart skips the null delegate.
            _action = null;
            base.Dispose();
        }
    }
}
