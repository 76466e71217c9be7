using System;
using System.Threading;
using System.Threading.Tasks;
using XLog;

namespace Slots.Common.Helpers
{
    /// <summary>
    /// Runs a control's async initialization so that disposing the control stops it quietly: the work is
    /// handed Token, which Dispose cancels, and a cancellation that comes from that is not passed on (the
    /// call then ends with no result). Other failures reach the caller.
    /// </summary>
    public class SafeInitializer : IDisposable
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(SafeInitializer));
        private readonly CancellationTokenSource _cancellation = new CancellationTokenSource();

        public CancellationToken Token => _cancellation.Token;

        public async Task InitializeAsync(object owner, Func<Task> initialize)
        {
            await InitializeAsync(owner, async () =>
            {
                await initialize();
                return true;
            });
        }

        public async Task<T> InitializeAsync<T>(object owner, Func<Task<T>> initialize)
        {
            try
            {
                return await initialize();
            }
            catch (OperationCanceledException) when (_cancellation.IsCancellationRequested)
            {
                Log.Debug($"{owner.GetType().Name}: initialization stopped, the control was disposed");
                return default(T);
            }
        }

        public void Dispose()
        {
            _cancellation.Cancel();
        }
    }
}
