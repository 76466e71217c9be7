/*
 * Wraps an action as an IDisposable, so a using block runs it on exit; each Dispose call runs the
 * action again.
 */
using System;

namespace Facebook.XA
{
    public sealed class DisposableSource : IDisposable
    {
        private readonly Action _action;

        public DisposableSource(Action action)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            _action = action;
        }

        public void Dispose()
        {
            _action();
        }
    }
}
