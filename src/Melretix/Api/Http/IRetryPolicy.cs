namespace Melretix.Api.Http
{
    /// <summary>
    /// The interface defines a retry policy semantic to be used with 
    /// <see cref="RetryHttpServiceDecorator"/> and a retry logic for HttpRequests
    /// </summary>
    public interface IRetryPolicy
    {
        int MaxRetriesCount { get; }

        /// <summary>
        /// retryIndex starts at 0 for the first retry.
        /// </summary>
        int GetNextRetryDelayMs(int retryIndex);
    }
}
