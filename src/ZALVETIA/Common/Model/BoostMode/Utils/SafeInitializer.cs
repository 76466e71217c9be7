using System;
using System.Threading;
using System.Threading.Tasks;
using XLog;

namespace ZALVETIA.Common.Model.BoostMode.Utils
{
    /// <summary>
    /// Runs a control's asynchronous set-up with a token that is cancelled when the control is disposed:
    /// a set-up cut short that way ends quietly with the default result instead of an error.
    /// </summary>
    public class SafeInitializer : IDisposable
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("SafeInitializer");

        private readonly CancellationTokenSource _cancellation = new CancellationTokenSource();

        public CancellationToken Token => _cancellation.Token;

        public async Task<T> InitializeAsync<T>(object owner, Func<Task<T>> initialize)
        {
            try
            {
                return await initialize();
            }
            catch (OperationCanceledException) when (_cancellation.IsCancellationRequested)
            {
                Log.Debug($"{owner.GetType().Name} was disposed while it was being set up");
                return default(T);
            }
        }

        public Task InitializeAsync(object owner, Func<Task> initialize)
        {
            return InitializeAsync(owner, async () =>
            {
                await initialize();
                return true;
            });
        }

        public void Dispose()
        {
            _cancellation.Cancel();
        }
    }
}
