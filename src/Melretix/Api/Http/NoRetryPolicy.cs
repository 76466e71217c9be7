namespace Melretix.Api.Http
{
    /// <summary>
    /// The class represents an instance of a policy without retries
    /// to be used with <see cref="RetryHttpServiceDecorator"/> 
    /// and a retry logic for HttpRequests
    /// </summary>
    public class NoRetryPolicy : IRetryPolicy
    {
        /// <inheritdoc />
        public int MaxRetriesCount => 0;

        /// <inheritdoc />
        public int GetNextRetryDelayMs(int retryIndex)
        {
            // With zero retries allowed, this delay is never asked for by the decorator.
            return 0;
        }
    }
}
