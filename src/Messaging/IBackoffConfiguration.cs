using System;

namespace Messaging
{
    /// <summary>
    /// How often and how long apart reconnect attempts are made.
    /// </summary>
    public interface IBackoffConfiguration
    {
        int MaxAttempts { get; }

        /// <summary>
        /// The wait before the given attempt; attempt 0 is the first one.
        /// </summary>
        TimeSpan GetLockout(int attempt);
    }
}
