using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Shared.Slot.WorkersInfra.Workers
{
    /// <summary>
    /// Basic interface for all workers.
    /// </summary>
    public interface IWorker
    {
        /// <summary>
        /// Runs one unit of work; the token cancels it.
        /// </summary>
        Task DoWorkAsync(CancellationToken token);
    }
}
