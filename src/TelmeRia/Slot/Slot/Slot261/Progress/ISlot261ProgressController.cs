/*
 * Sets progress as value against size, either immediately or as a cancellable awaitable operation.
 */
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot261.Progress
{
    public interface ISlot261ProgressController
    {
        void SetProgress(int value, int size);
        Task SetProgressAsync(int value, int size, CancellationToken token);
    }
}
