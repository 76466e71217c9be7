/*
 * Turns the reel engine's stop event into an awaitable task for one reel index.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;

namespace TelmeRia.Slot.Slot.Slot221
{
    public static class Slot221ReelEngineExtensions
    {
        /// <summary>
        /// Completes when the engine reports the reel stopped (ReelStoped), or is cancelled by the token.
        /// </summary>
        public static Task WaitReelStoppedAsync(this ReelEngine engine, int reel, CancellationToken token = default)
        {
            var tcs = new TaskCompletionSource<bool>();
            // Assigned null first so the lambda can name itself when it unsubscribes.
            Action<int> onStopped = null;
            onStopped = stopped =>
            {
                // Stops of other reels are ignored, and the handler stays attached until this reel
                // stops.
                if (stopped != reel)
                {
                    return;
                }
                engine.ReelStoped -= onStopped;
                tcs.TrySetResult(true);
            };
            engine.ReelStoped += onStopped;
            // With a cancellable token, cancelling unhooks the handler and cancels the task. The
            // TrySet calls keep whichever of stop or cancel comes second from throwing.
            if (token.CanBeCanceled)
            {
                token.Register(() =>
                {
                    engine.ReelStoped -= onStopped;
                    tcs.TrySetCanceled(token);
                });
            }
            return tcs.Task;
        }
    }
}
