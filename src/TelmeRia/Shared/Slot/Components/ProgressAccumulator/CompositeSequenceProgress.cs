using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Shared.Slot.Components.ProgressAccumulator
{
    /// <summary>
    /// Hands the same data to its steps one after another, in the listed order; the async form
    /// starts each step when the one before has ended and checks the token before each.
    /// </summary>
    public class CompositeSequenceProgress<T> : IProgress<T>
    {
        private readonly IEnumerable<IProgress<T>> _progresses;

        public CompositeSequenceProgress(params IProgress<T>[] progresses)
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

        public async Task SetProgressAsync(T data, CancellationToken token)
        {
            foreach (var progress in _progresses)
            {
                token.ThrowIfCancellationRequested();

                await progress.SetProgressAsync(data, token);
            }
        }
    }
}
