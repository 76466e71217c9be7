/*
 * Contract for asynchronous, cancellable watermark initialization.
 */
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Shared.Slot.Watermarks
{
    public interface IWatermarkInitializer
    {
        Task InitializeAsync(CancellationToken token);
    }
}
