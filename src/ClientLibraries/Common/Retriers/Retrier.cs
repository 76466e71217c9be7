/*
 * Runs an async action, and after an exception that both the retry limit and the caller's
 * predicate allow, waits for the policy's delay and tries again. Other exceptions escape at once.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Melretix.Api.Http;

namespace ClientLibraries.Common.Retriers
{
    public class Retrier : IRetrier
    {
        private readonly IRetryPolicy _retryPolicy;
        private readonly Predicate<Exception> _canRetry;

        public Retrier(IRetryPolicy retryPolicy, Predicate<Exception> canRetry)
        {
            _retryPolicy = retryPolicy;
            _canRetry = canRetry;
        }

        public async Task ExecuteAsync(Func<Task> func, CancellationToken cancellationToken)
        {
            var retryAttempt = 0;
            while (true)
            {
                try
                {
                    await func().ConfigureAwait(false);
                    break;
                }
                catch (Exception e) when(retryAttempt < _retryPolicy.MaxRetriesCount && _canRetry(e))
                {
                }

                // The attempt number before incrementing picks the delay: 0 for the first retry,
                // then 1. Cancelling the token ends the wait with an exception. The action itself
                // never receives the token.
                await Task.Delay(_retryPolicy.GetNextRetryDelayMs(retryAttempt++), cancellationToken).ConfigureAwait(false);
            }
        }

        public async Task<T> ExecuteAsync<T>(Func<Task<T>> func, CancellationToken cancellationToken)
        {
            var retryAttempt = 0;
            while (true)
            {
                try
                {
                    // A success returns from inside the try, so the delay below runs only after a
                    // retryable failure.
                    return await func().ConfigureAwait(false);
                }
                catch (Exception e) when(retryAttempt < _retryPolicy.MaxRetriesCount && _canRetry(e))
                {
                }

                await Task.Delay(_retryPolicy.GetNextRetryDelayMs(retryAttempt++), cancellationToken).ConfigureAwait(false);
            }
        }
    }
}
