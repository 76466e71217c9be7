/*
 * Disposes a value only when it is IDisposable; null is ignored.
 */
using System;

namespace WebSockets
{
    internal static class DisposableExtensions
    {
        public static void DisposeIfDisposable(this object value)
        {
            (value as IDisposable)?.Dispose();
        }
    }
}
