// Stand-in for the engine's Monosyne.IDisposableOwner: an object that owns disposables, which are disposed together
// with it.
using System;

namespace Monosyne
{
    public interface IDisposableOwner
    {
        T AddOwnership<T>(T obj) where T : IDisposable;

        T RemoveOwnership<T>(T obj) where T : IDisposable;
    }
}
