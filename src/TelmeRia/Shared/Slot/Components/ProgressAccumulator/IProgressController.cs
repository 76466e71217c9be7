/*
 * Declares the progress pieces: a controller with sync and async updates, a provider returning T,
 * and a contravariant setter of progress. That IProgress<in T> is a different type from
 * System.IProgress<T>.
 */
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Shared.Slot.Components.ProgressAccumulator
{
    public interface IProgressController
    {
        void UpdateProgress();
        Task UpdateProgressAsync(CancellationToken token);
    }

    public interface IProgressDataProvider<T>
    {
        T GetData();
    }
    
    public interface IProgress<in T>
    {
        void SetProgress(T data);
        Task SetProgressAsync(T data, CancellationToken token);
    }
}
