namespace Melretix.Api.Http
{
    /// <summary>
    /// The class represents an instance of progressively delayed retries policy
    /// to be used with <see cref="RetryHttpServiceDecorator"/> 
    /// and a retry logic for HttpRequests
    /// </summary>
    public class ProgressiveDelayRetryPolicy : IRetryPolicy
    {
        private const int DefaultMaxRetriesCount = 3;
        private const int DefaultDelayBaselineMs = 1000;
        private readonly int _delayBaselineMs;

        /// <summary>
        /// Initializes a new instance of <see cref="ProgressiveDelayRetryPolicy"/> class
        /// </summary>
        /// <param name="delayBaselineMs">baseline delay for progressive waiting strategy, i.e. delay = baselineDelay * 2^retryIndex</param>
        public ProgressiveDelayRetryPolicy(int maxRetriesCount = DefaultMaxRetriesCount,
            int delayBaselineMs = DefaultDelayBaselineMs)
        {
            // The count is stored unchecked. Zero or a negative value means no retries.
            MaxRetriesCount = maxRetriesCount;
            _delayBaselineMs = delayBaselineMs;
        }

        /// <inheritdoc />
        public int MaxRetriesCount { get; }

        /// <inheritdoc />
        public int GetNextRetryDelayMs(int retryIndex)
        {
            // The baseline is doubled per retry index, e.g. 1000 ms gives 1000, 2000, 4000. A
            // large index or baseline overflows int and can yield a negative or wrong delay.
            return _delayBaselineMs << retryIndex;
        }
    }
}
