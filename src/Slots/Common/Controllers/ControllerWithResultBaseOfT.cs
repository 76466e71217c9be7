using System;
using System.Threading.Tasks;
using Slots.Common.StagesBase;

namespace Slots.Common.Controllers
{
    /// <summary>
    /// A controller that is built (InitializeAsync), started, and completes once with a result.
    /// Stop ends it early; Dispose stops it and lets it free what it made.
    /// </summary>
    public abstract class ControllerWithResultBase<T> : IInitializableController, IDisposable
    {
        private readonly TaskCompletionSource<T> _result = new TaskCompletionSource<T>();
        private bool _started;
        private bool _disposed;

        /// <summary>
        /// Completes with the result passed to Complete.
        /// </summary>
        public Task<T> Result => _result.Task;

        public bool IsCompleted => _result.Task.IsCompleted;

        /// <summary>
        /// Where the controller shows its views.
        /// </summary>
        protected IViewContext ViewContext { get; set; }

        public Task InitializeAsync() => OnInitializeAsync();

        public void Start()
        {
            if (_started) return;
            _started = true;
            OnStart();
        }

        public void Stop()
        {
            if (!_started) return;
            _started = false;
            OnStop();
        }

        /// <summary>
        /// Hands the result over; only the first call counts.
        /// </summary>
        protected void Complete(T result)
        {
            _result.TrySetResult(result);
        }

        protected virtual Task OnInitializeAsync() => Task.CompletedTask;

        protected virtual void OnStart() { }

        protected abstract void OnStop();

        protected abstract void OnDispose();

        public void Dispose()
        {
            if (_disposed) return;
            _disposed = true;
            Stop();
            OnDispose();
        }
    }
}
