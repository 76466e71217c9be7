using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Shared.Slot.Components.ProgressAccumulator
{
    /// <summary>
    /// Reads the current progress data from its provider and hands it to the progress pipeline
    /// (one IProgress, often a composite of steps) on each update.
    /// </summary>
    public class ProgressController<T> : IProgressController
    {
        private readonly IProgressDataProvider<T> _dataProvider;
        private readonly IProgress<T> _progress;

        public ProgressController(IProgressDataProvider<T> dataProvider, IProgress<T> progress)
        {
            _dataProvider = dataProvider;
            _progress = progress;
        }

        public void UpdateProgress()
        {
            _progress.SetProgress(_dataProvider.GetData());
        }

        public Task UpdateProgressAsync(CancellationToken token)
        {
            return _progress.SetProgressAsync(_dataProvider.GetData(), token);
        }
    }
}
