/*
 * Holds two fixed arguments and an async delegate, and runs the delegate on them when Invoke is
 * called. Wrap chains middleware: each call replaces the delegate with one that gets the arguments
 * and the previous delegate, so the last wrapper applied runs outermost.
 */
using System;
using System.Threading.Tasks;

namespace RemoteResources
{
    public class AsyncFunc<T1, T2>
    {
        private readonly T1 _t1;
        private readonly T2 _t2;
        private Func<T1, T2, Task> _task;

        public AsyncFunc(T1 t1, T2 t2, Func<T1, T2, Task> task)
        {
            _t1 = t1;
            _t2 = t2;
            _task = task;
        }

        public AsyncFunc<T1, T2> Wrap(Func<T1, T2, Func<T1, T2, Task>, Task> wrapper)
        {
            // The current delegate is captured in a local first, so the new lambda calls the old
            // delegate and not itself.
            var task = _task;
            _task = (r, t) => wrapper(r, t, task);
            return this;
        }

        public Task Invoke() => _task(_t1, _t2);
    }
}
