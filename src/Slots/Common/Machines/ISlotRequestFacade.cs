using System;
using System.Threading;
using System.Threading.Tasks;

namespace Slots.Common.Machines
{
    /// <summary>
    /// Sends a slot's server requests, showing the connection problems to the player.
    /// </summary>
    public interface ISlotRequestFacade
    {
        /// <summary>
        /// Repeats the request until it succeeds or the token is cancelled.
        /// </summary>
        Task<T> CallAndRepeatWhileFails<T>(Func<Task<T>> request, CancellationToken cancellationToken);

        /// <summary>
        /// Makes the request once; a failure is reported to the player and gives default(T).
        /// </summary>
        Task<T> SafeCall<T>(Func<Task<T>> request, CancellationToken cancellationToken);
    }
}
