/*
 * Turns the Facebook SDK's callback-based requests into awaitable tasks. The caller's lambda
 * starts the request with the given callback, and the callback's Result task is then awaited.
 */
using System;
using System.Threading.Tasks;
using Facebook.Common.Exceptions;
using Facebook.XA.Callbacks;
using XLog;

namespace Facebook.XA
{
    public static class AsyncUtil
    {
        public static async Task<TResponse> Asynchronize<TCallback, TResponse>(TCallback clb, Action<TCallback> func) where TCallback : IFacebookCallback<TResponse>
        {
            func(clb);
            return await clb.Result;
        }

        public static async Task<TResponse> AsynchronizeWithTimeout<TCallback, TResponse>(TimeSpan timeout, TCallback clb, Action<TCallback> func) where TCallback : IFacebookCallback<TResponse>
        {
            func(clb);
            var timeoutTask = Task.Delay(timeout);
            // Races the reply against Task.Delay. On timeout, a fault logger is attached to the
            // abandoned Result so a later error is observed, and FacebookNoInternetException is
            // thrown while the request itself keeps running.
            if (await Task.WhenAny(timeoutTask, clb.Result) == timeoutTask)
            {
                AvoidUnobserved(clb.Result);
                throw new FacebookNoInternetException("Surrogate hack timeout.");
            }

            return await clb.Result;
        }

        internal static void AvoidUnobserved(this Task task)
        {
            task.ContinueWith(p => Log.Warn("Task is faulted", p.Exception), TaskContinuationOptions.OnlyOnFaulted);
        }

        private static readonly XLog.Logger Log = LogManager.Default.GetLogger("AsyncUtil");
    }
}
