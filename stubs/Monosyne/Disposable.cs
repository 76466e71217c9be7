// Stand-in for the engine's Monosyne.Disposable: the base of engine objects that free what they hold once, on the
// first Dispose.
using System;

namespace Monosyne
{
    public abstract class Disposable : IDisposable
    {
        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            if (IsDisposed)
            {
                return;
            }

            IsDisposed = true;
            OnDispose();
        }

        protected abstract void OnDispose();
    }
}
