/*
 * Wraps another IAuthorizationService so that Authorize and ProlongSession share one retry loop
 * that retries only when a single attempt times out. Each attempt gets its own linked cancellation
 * source, so a timeout cancels just that attempt while the caller's token still cancels
 * everything. Any other exception, or the caller's own cancellation, passes straight out; when the
 * attempts run out, the loop logs and throws AuthorizationRetriesFailedException.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Nucleus.Dto;
using Nucleus.Endpoint;
using Nucleus.Logging;

namespace Nucleus.Authorization
{
    public class RetryAuthorizationServiceDecorator : IAuthorizationService
    {
        private static readonly Logger Log = LogManager.GetLogger("RetryAuthorizationServiceDecorator");

        private readonly TimeSpan _timeout;
        private readonly int _retriesCount;
        private readonly IAuthorizationService _service;
        private readonly LogContext _logContext;

        public TransportSettings[] TransportsSettings => _service.TransportsSettings;

        public RetryAuthorizationServiceDecorator(
            IAuthorizationService service,
            LogContext logContext,
            int timeoutMs = 10000,
            int retriesCount = 3)
        {
            _service = service;
            _timeout = TimeSpan.FromMilliseconds(timeoutMs);
            _retriesCount = retriesCount;
            _logContext = logContext;
        }

        public Task<IConnectionEndpoint> Authorize(IConnectionEndpoint endpoint, CancellationToken cancellationToken)
        {
            return ExecuteWithRetry(_service.Authorize, endpoint, cancellationToken);
        }

        public Task<IConnectionEndpoint> ProlongSession(IConnectionEndpoint endpoint, CancellationToken cancellationToken)
        {
            return ExecuteWithRetry(_service.ProlongSession, endpoint, cancellationToken);
        }

        private async Task<IConnectionEndpoint> ExecuteWithRetry(
            Func<IConnectionEndpoint, CancellationToken, Task<IConnectionEndpoint>> auth,
            IConnectionEndpoint endpoint,
            CancellationToken cancellationToken)
        {
            // The count is checked after each attempt, so there are retriesCount + 1 attempts:
            // with the default 3 the check sees 3, 2 and 1 (true), then 0 (false), giving four
            // attempts; zero or a negative value gives one.
            var authRetries = _retriesCount;
            do
            {
                // Made fresh for each attempt, so each retry gets a full timeout window; with the
                // defaults the worst case is four 10 000 ms windows.
                using (var timeoutCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken))
                {
                    timeoutCts.CancelAfter(_timeout);
                    try
                    {
                        // A cancellation is swallowed only if this attempt's timeout fired while
                        // the caller's token is still live.
                        return await auth(endpoint, timeoutCts.Token).ConfigureAwait(false);
                    }
                    catch (OperationCanceledException) when (timeoutCts.IsCancellationRequested && !cancellationToken.IsCancellationRequested)
                    {
                        Log.Info(_logContext, "Operation canceled by timeout");
                    }
                }
            } while (authRetries-- > 0);
            Log.Error(_logContext, "Failed to perform operation with retries");
            throw new AuthorizationRetriesFailedException("Failed to perform operation with retries");
        }
    }
}
