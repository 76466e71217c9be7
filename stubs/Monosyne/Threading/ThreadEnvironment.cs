// Stand-in for the engine's thread environment: a thread known by its id and the synchronization context that
// queues work to it; work asked for from the thread itself runs at once.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Monosyne.Threading
{
    public class ThreadEnvironment : IThreadEnvironment
    {
        public ThreadEnvironment(SynchronizationContext synchronizationContext, int managedThreadId)
        {
            SynchronizationContext = synchronizationContext;
            ManagedThreadId = managedThreadId;
            var previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(synchronizationContext);
            try
            {
                TaskScheduler = TaskScheduler.FromCurrentSynchronizationContext();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        public int ManagedThreadId { get; }

        public SynchronizationContext SynchronizationContext { get; }

        public TaskScheduler TaskScheduler { get; }

        public void Marshal(Action action)
        {
            if (Environment.CurrentManagedThreadId == ManagedThreadId) action();
            else SynchronizationContext.Send(_ => action(), null);
        }

        public void MarshalAsync(Action action) => SynchronizationContext.Post(_ => action(), null);
    }
}
