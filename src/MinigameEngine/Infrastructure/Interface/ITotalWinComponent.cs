/*
 * Declares a round component that exposes a read-only TotalWin integer.
 */
using System;

namespace MinigameEngine.Infrastructure.Interface
{
    public interface ITotalWinComponent : IRoundComponent, IDisposable
    {
        int TotalWin { get; }
    }
}
