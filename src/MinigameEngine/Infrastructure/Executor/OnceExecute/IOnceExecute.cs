/*
 * Defines the All, First and Any wait options and IOnceExecute, a disposable step that is started
 * with Start and raises Done.
 */
using System;

namespace MinigameEngine.Infrastructure.Executor.OnceExecute
{
    public enum GroupWaitType
    {
        All, First, Any
    }

    public interface IOnceExecute : IDisposable
    {
        void Start();
        event EventHandler Done;
        bool IsInitial { get; }
        string SharedArea { get; set; }
    }
}
