/*
 * Runs an async callback repeatedly on a ThreadWithContext while awake and parks it otherwise. The
 * constructor posts the loop onto that thread, and each pass first awaits the current
 * TaskCompletionSource. WakeUp completes that source so passes run back to back, while Sleep swaps
 * in a fresh incomplete one that the next pass blocks on. Passes never overlap, because a pass
 * starts only after the previous callback's task has finished.
 */
using System;
using System.Threading.Tasks;
using XLog;

namespace RemoteResources
{
    public class TaskRepeater : IDisposable
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(TaskRepeater));

        private readonly Func<Task> _taskSelector;
        private readonly ThreadWithContext _threadWithContext;
        private readonly object _lock = new object();
        /// <summary>
        /// Volatile because Run reads the field on the worker thread without the lock while Sleep
        /// replaces it from other threads; asynchronous continuations keep the loop from resuming
        /// inside WakeUp.
        /// </summary>
        private volatile TaskCompletionSource<bool> _run = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

        public TaskRepeater(Func<Task> taskSelector, ThreadWithContext threadWithContext)
        {
            _taskSelector = taskSelector;
            _threadWithContext = threadWithContext;

            _threadWithContext.Post(async () => { await Run(); });
        }
        ~TaskRepeater()
        {
            Dispose();
        }

        public bool IsSleeping => !_run.Task.IsCompleted;

        public void Dispose()
        {
            // This only returns the loop to waiting; the posted Run loop itself keeps existing.
            Sleep();
        }

        public void Sleep()
        {
            // The unlocked check is a cheap early exit; the recheck under the lock keeps two
            // concurrent Sleep calls from both replacing the source.
            if (_run.Task.IsCompleted)
            {
                lock (_lock)
                {
                    if (!IsSleeping)
                    {
                        // A callback already in progress still finishes; Run then blocks on this
                        // new source at its next pass.
                        _run = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
                        Log.Debug($"#{_threadWithContext.ThreadId} going to sleep");
                    }
                    else
                    {
                        Log.Trace($"#{_threadWithContext.ThreadId} already sleeping");
                    }
                }
            }
        }

        public void WakeUp()
        {
            lock (_lock)
            {
                if (IsSleeping)
                {
                    Log.Debug($"#{_threadWithContext.ThreadId} waking up");
                }
                else
                {
                    Log.Trace($"#{_threadWithContext.ThreadId} already woken up");
                }

                // TrySetResult makes repeated wake-ups harmless. RunContinuationsAsynchronously keeps
                // continuations from running inline on the caller while the lock is held.
                _run.TrySetResult(true);
            }
        }

        private async Task Run()
        {
            while (true)
            {
                // wait until woken up
                await _run.Task;

                try
                {
                    await _taskSelector();
                }
                catch (Exception e)
                {
                    Log.Warn($"#{_threadWithContext.ThreadId} unhandled exception occured invoking task selector", e);
                    if (System.Diagnostics.Debugger.IsAttached)
                        System.Diagnostics.Debugger.Break();
                    // Rethrowing ends the loop, so no further passes run after a failing callback.
                    throw;
                }
            }
        }
    }
}
