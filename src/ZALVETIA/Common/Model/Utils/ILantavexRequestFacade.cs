/*
 * Runs asynchronous calls against a view context. CallAndRepeatWhileFails takes factories rather
 * than started tasks, so each repeat can start the call afresh; it comes in list, typed and
 * untyped forms. SafeCall and SafeCallSilent instead return a SafeCallResult<T>.
 */
using System;
using Slots.Common.StagesBase;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace ZALVETIA.Common.Model.Utils
{
    public interface ILantavexRequestFacade
    {
        /// <summary>
        /// Results come back as List&lt;object&gt;, so callers cast each one to its own type.
        /// </summary>
        Task<List<Object>> CallAndRepeatWhileFails(List<Func<Task<object>>> tasks, IViewContext viewContext, CancellationToken cancelToken = default(CancellationToken), bool allowCancelRepeating = true, bool useSilentReconnect = true);
        Task<T> CallAndRepeatWhileFails<T>(Func<Task<T>> task, IViewContext viewContext, CancellationToken cancelToken = default(CancellationToken), bool allowCancelRepeating = true, bool useSilentReconnect = true);
        Task CallAndRepeatWhileFails(Func<Task> task, IViewContext viewContext, CancellationToken cancelToken = default(CancellationToken), bool allowCancelRepeating = true, bool useSilentReconnect = true);

        /// <summary>
        /// reconnectHack defaults to false while useSilentReconnect defaults to true.
        /// </summary>
        Task<SafeCallResult<T>> SafeCall<T>(Func<Task<T>> task, IViewContext viewContext, CancellationToken cancelToken = default(CancellationToken), bool reconnectHack = false, bool useSilentReconnect = true);
        /// <summary>
        /// Takes neither a view context nor a cancellation token.
        /// </summary>
        Task<SafeCallResult<T>> SafeCallSilent<T>(Func<Task<T>> task);
    }
}
