// Stand-in for the engine's Monosyne.Actions.Interval.LazyTaskAction: starts a task when it begins and ends on the
// first frame after the task has finished.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Monosyne.Actions.Interval
{
    public class LazyTaskAction : AbstractIntervalAction
    {
        private readonly Func<CancellationToken, Task> _factory;
        private readonly CancellationToken _token;
        private Task _task;

        public LazyTaskAction(Func<CancellationToken, Task> factory, CancellationToken token = default)
        {
            _factory = factory;
            _token = token;
        }

        public LazyTaskAction(Func<Task> factory) : this(_ => factory())
        {
        }

        public override void Begin()
        {
            base.Begin();
            _task = _factory(_token) ?? Task.CompletedTask;
        }

        protected override bool Update(float elapsedTime, float lastUpdateTime)
        {
            return _task.IsCompleted;
        }
    }
}
