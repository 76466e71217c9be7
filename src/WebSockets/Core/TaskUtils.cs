using System.Threading;
using System.Threading.Tasks;

namespace WebSockets.Core
{
    internal static class TaskUtils
    {
        /// <summary>
        /// A task that is cancelled when the token is; with a token that can't be cancelled it
        /// never completes.
        /// </summary>
        public static Task CanceledFromCancellationToken(CancellationToken cancellationToken)
        {
            var completionSource = new TaskCompletionSource<bool>();
            cancellationToken.Register(() => completionSource.TrySetCanceled(cancellationToken));
            return completionSource.Task;
        }
    }
}
