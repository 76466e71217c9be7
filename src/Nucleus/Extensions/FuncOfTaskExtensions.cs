/*
 * Runs each subscriber of a task-returning multicast delegate with the same arguments and awaits
 * every handler's task; calling the delegate directly would return only the last handler's task.
 */
using System;
using System.Threading.Tasks;

namespace Nucleus.Extensions
{
    public static class FuncOfTaskExtensions
    {
        /// <summary>
        /// Handlers are awaited one after another in subscription order; the first exception stops
        /// the rest.
        /// </summary>
        public static async Task InvokeAsync<T1>(this Func<T1, Task> funcOfTask, T1 arg1)
        {
            // No subscribers means a null delegate, so the returned task completes without calling
            // anything.
            if (funcOfTask != null)
            {
                var invocationList = funcOfTask.GetInvocationList();

                foreach (Func<T1, Task> it in invocationList)
                {
                    await it(arg1).ConfigureAwait(false);
                }
            }
        }

        public static async Task InvokeAsync<T1, T2>(this Func<T1, T2, Task> funcOfTask, T1 arg1, T2 arg2)
        {
            // Same null handling and ordering as the one-argument overload.
            if (funcOfTask != null)
            {
                var invocationList = funcOfTask.GetInvocationList();

                foreach (Func<T1, T2, Task> it in invocationList)
                {
                    await it(arg1, arg2).ConfigureAwait(false);
                }
            }
        }
    }
}
