/*
 * Declares a disposable round component that exposes a read-only IsShare flag.
 */
using System;
using MinigameEngine.Infrastructure.Executor.OnceExecute;

namespace MinigameEngine.Infrastructure.Interface
{
    public interface IShareComponent : IRoundComponent, IDisposable
    {
        bool IsShare { get; }
    }
}
