/*
 * Provides a dedicated long-running thread that processes work posted through its own
 * SynchronizationContext. Start launches the loop and blocks until the thread has recorded
 * ThreadId and installed the context. Each enqueue on the context signals an AutoResetEvent that
 * wakes the loop to call Process. Send and Post drop actions once cancellation is requested, and
 * Stop cancels, signals the event so the waiting loop sees the token, then joins the thread.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;

namespace RemoteResources
{
    /// <summary>
    /// Adds an AutoResetEvent so a consumer thread can block until signalled; the signal stays set
    /// until one Wait consumes it, so a Set that comes before Wait is not lost.
    /// </summary>
    internal class ManualSetSynchronizationContext : ThreadSyncContext, IDisposable
    {
        private readonly AutoResetEvent _event;

        public ManualSetSynchronizationContext()
        {
            _event = new AutoResetEvent(false);
        }

        public void Set()
        {
            _event.Set();
        }

        public void Wait()
        {
            _event.WaitOne();
        }

        public void Dispose()
        {
            _event.Dispose();
        }
    }

    /// <summary>
    /// Signals after every enqueue, so queued work wakes a waiting thread.
    /// </summary>
    internal class AutoSetSynchronizationContext : ManualSetSynchronizationContext
    {
        protected override void Enqueue(IWorkItem workItem)
        {
            base.Enqueue(workItem);
            Set();
        }

        public AutoSetSynchronizationContext()
            : base()
        {
        }
    }

    public class ThreadWithContext : IDisposable
    {
        private readonly AutoSetSynchronizationContext _context;
        private Task _task;
        private CancellationTokenSource _tokenSource;

        public ThreadWithContext()
        {
            _context = new AutoSetSynchronizationContext();

            Start();
        }

        public void Dispose()
        {
            Stop();
            _context.Dispose();
        }

        public int ThreadId
        {
            get;
            private set;
        }

        public void Send(Action action)
        {
            if (_tokenSource.IsCancellationRequested)
            {
                return;
            }

            // This should only occur when nested calls occur where another Task.Send's would occur.
            if (_context == SynchronizationContext.Current)
            {
                action();
                return;
            }

            // otherwise "blocking" call
            _context.Send(_ => action(), null);
        }

        public void Post(Action action)
        {
            if (_tokenSource.IsCancellationRequested)
            {
                return;
            }

            // "non-blocking" call
            _context.Post(_ => action(), null);
        }

        private void Start()
        {
            if (_task != null)
                return;

            // The event lets Start return only after Run has set ThreadId and installed the
            // context.
            using (var ev = new AutoResetEvent(false))
            {
                _tokenSource = new CancellationTokenSource();

                // Run our "thread".
                _task = Task.Factory.StartNew(
                    () => Run(_tokenSource.Token, ev),
                    CancellationToken.None,
                    TaskCreationOptions.LongRunning | TaskCreationOptions.DenyChildAttach,
                    TaskScheduler.Default);

                // wait until thread has started
                ev.WaitOne();
            }
        }

        private void Stop()
        {
            if (_task == null)
                return;

            _tokenSource.Cancel();
            // Without this Set the loop would stay blocked in Wait and _task.Wait would never
            // return.
            _context.Set();
            _task.Wait();
            _tokenSource.Dispose();
            _task = null;
        }

        private void Run(CancellationToken token, AutoResetEvent ev)
        {
            ThreadId = Environment.CurrentManagedThreadId;

            SynchronizationContext.SetSynchronizationContext(_context);
            _context.AssignThread();

            ev.Set();
            
            while (!token.IsCancellationRequested)
            {
                _context.Wait();
                try
                {
                    // Stop's Set wakes Wait with the token already cancelled; this check skips
                    // Process for that wake-up.
                    if (!token.IsCancellationRequested)
                        _context.Process();
                }
                catch (Exception e)
                {
                    if (System.Diagnostics.Debugger.IsAttached)
                        System.Diagnostics.Debugger.Break();

                    // Rethrows with the original stack trace, which ends the loop and faults
                    // _task, so a later Stop's _task.Wait throws.
                    ExceptionDispatchInfo.Capture(e).Throw();
                }
            }
        }
    }
}
