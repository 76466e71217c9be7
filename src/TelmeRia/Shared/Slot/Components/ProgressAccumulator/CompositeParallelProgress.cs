using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Shared.Slot.Components.ProgressAccumulator
{
    /// <summary>
    /// Hands the same data to every step at once; the async form ends when all steps have ended.
    /// </summary>
    public class CompositeParallelProgress<T> : IProgress<T>
    {
        private readonly IEnumerable<IProgress<T>> _progresses;

        public CompositeParallelProgress(params IProgress<T>[] progresses)
        {
            _progresses = progresses;
        }

        public void SetProgress(T data)
        {
            foreach (var progress in _progresses)
            {
                progress.SetProgress(data);
            }
        }

        public Task SetProgressAsync(T data, CancellationToken token)
        {
            return Task.WhenAll(_progresses.Select(p => p.SetProgressAsync(data, token)));
        }
    }
}
