/*
 * Runs an asynchronous action again after failures, with or without a result, until it succeeds or
 * retrying stops.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace ClientLibraries.Common.Retriers
{
    public interface IRetrier
    {
        Task ExecuteAsync(Func<Task> action, CancellationToken cancellationToken);

        Task<T> ExecuteAsync<T>(Func<Task<T>> action, CancellationToken cancellationToken);
    }
}
