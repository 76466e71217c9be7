namespace Slots.Common.Helpers
{
    /// <summary>
    /// How a caller waits for a LockWithCancellation.
    /// </summary>
    public enum ExecuteLockType
    {
        /// <summary>Every caller gets its turn, in order.</summary>
        All,

        /// <summary>Only the newest waiter is kept: a caller still waiting is cancelled by the next one.</summary>
        Last
    }
}
