using System;
using System.Threading;

namespace WebSockets.Core
{
    internal static class CancellationTokenSourceExtensions
    {
        /// <summary>
        /// Cancels unless the source has been disposed already.
        /// </summary>
        public static void CancelSafe(this CancellationTokenSource source)
        {
            try
            {
                source.Cancel();
            }
            catch (ObjectDisposedException)
            {
            }
        }
    }
}
