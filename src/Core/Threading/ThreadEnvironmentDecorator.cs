using System;
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Threading;

namespace Core.Threading
{
    /// <summary>
    /// The game thread as the platform services see it; every call goes to the wrapped environment.
    /// </summary>
    public class ThreadEnvironmentDecorator : IThreadEnvironment
    {
        private readonly IThreadEnvironment _environment;

        public ThreadEnvironmentDecorator(IThreadEnvironment environment)
        {
            _environment = environment;
        }

        public int ManagedThreadId => _environment.ManagedThreadId;

        public SynchronizationContext SynchronizationContext => _environment.SynchronizationContext;

        public TaskScheduler TaskScheduler => _environment.TaskScheduler;

        public void Marshal(Action action)
        {
            _environment.Marshal(action);
        }

        public void MarshalAsync(Action action)
        {
            _environment.MarshalAsync(action);
        }
    }
}
