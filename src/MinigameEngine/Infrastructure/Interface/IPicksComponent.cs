/*
 * Declares a disposable round component that exposes an AvailablePicks count.
 */
using System;
using MinigameEngine.Infrastructure.Executor.OnceExecute;

namespace MinigameEngine.Infrastructure.Interface
{
    public interface IPicksComponent : IRoundComponent, IDisposable
    {
        int AvailablePicks { get; }
    }
}
