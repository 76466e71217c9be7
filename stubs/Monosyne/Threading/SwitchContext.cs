// Stand-in for the engine's Monosyne.Threading.SwitchContext: `await SwitchContext.To(environment)` goes on with
// the rest of the method on that environment's thread (at once when already there).
using System;
using System.Runtime.CompilerServices;

namespace Monosyne.Threading
{
    public readonly struct SwitchContext : INotifyCompletion
    {
        private readonly IThreadEnvironment _environment;

        private SwitchContext(IThreadEnvironment environment)
        {
            _environment = environment;
        }

        public static SwitchContext To(IThreadEnvironment environment) => new SwitchContext(environment);

        public SwitchContext GetAwaiter() => this;

        public bool IsCompleted => Environment.CurrentManagedThreadId == _environment.ManagedThreadId;

        public void OnCompleted(Action continuation) => _environment.SynchronizationContext.Post(_ => continuation(), null);

        public void GetResult()
        {
        }
    }
}
