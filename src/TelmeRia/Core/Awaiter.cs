/*
 * Counts outstanding references and completes a shared task once the count comes back to zero; the
 * generic subclass only adds a settable Result, seeded from the constructor.
 */
using System;
using System.Threading.Tasks;

namespace TelmeRia.Core
{
    [Obsolete("Don't use this class, its hard to test, it can cause soft lock")]
    public class Awaiter
    {
        private readonly TaskCompletionSource<bool> _tcs;
        private int _counter;
        
        public Task Task => _tcs.Task;
        
        public Awaiter()
        {
            _tcs = new TaskCompletionSource<bool>();
        }
        
        public void AddRef()
        {
            _counter++;
        }

        public void Release()
        {
            _counter--;
            // Completion depends on reaching exactly zero: two AddRef calls followed by two
            // Release calls complete the task on the second Release, and TrySetResult makes any
            // later zero harmless.
            if (_counter == 0)
            {
                _tcs.TrySetResult(true);
            }
        }
    }
    
    [Obsolete("Don't use this class, its hard to test, it can cause soft lock")]
    public class Awaiter<T> : Awaiter
    {
        public T Result { get; set; }
        
        public Awaiter(T defaultResult = default(T))
        {
            Result = defaultResult;
        }
    }
}
