/*
 * A cancellation source that can be cancelled repeatedly: Cancel signals the current token, then
 * replaces the source, so a later Token is not cancelled.
 */
using System.Threading;

namespace Messaging
{
    public class RepeatableCancellationTokenSource
    {
        private CancellationTokenSource _cts;

        public RepeatableCancellationTokenSource()
        {
            _cts = new CancellationTokenSource();
        }

        public CancellationToken Token => _cts.Token;

        public void Cancel()
        {
            _cts.Cancel();
            _cts = new CancellationTokenSource();
        }
    }
}
