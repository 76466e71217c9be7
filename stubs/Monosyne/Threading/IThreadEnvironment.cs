// Stand-in for the engine's Monosyne.Threading.IThreadEnvironment: one thread of the program (the game loop's or
// the platform's main thread) and the means to run work on it.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Monosyne.Threading
{
    public interface IThreadEnvironment
    {
        int ManagedThreadId { get; }

        SynchronizationContext SynchronizationContext { get; }

        TaskScheduler TaskScheduler { get; }

        /// <summary>Runs the action on the thread and waits for it.</summary>
        void Marshal(Action action);

        /// <summary>Queues the action to the thread and returns at once.</summary>
        void MarshalAsync(Action action);
    }
}
