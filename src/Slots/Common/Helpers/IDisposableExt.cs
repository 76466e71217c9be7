using System;

namespace Slots.Common.Helpers
{
    /// <summary>
    /// A disposable that tells when it is being disposed, so that what was tied to its lifetime can go with it.
    /// </summary>
    public interface IDisposableExt : IDisposable
    {
        event Action Disposing;

        bool IsDisposed { get; }
    }
}
