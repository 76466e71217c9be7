// Stand-in for the engine's Monosyne.Actions.Interval.ParallelInterval: runs its actions together and ends when
// the last of them has ended.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Monosyne.Actions.Interval
{
    public class ParallelInterval : AbstractIntervalAction
    {
        private readonly List<AbstractIntervalAction> _actions;

        public ParallelInterval(params AbstractIntervalAction[] actions) : this((IEnumerable<AbstractIntervalAction>)actions)
        {
        }

        public ParallelInterval(IEnumerable<AbstractIntervalAction> actions)
        {
            _actions = actions.Where(a => a != null).ToList();
            DurationInMilliseconds = _actions.Count == 0 ? 0f : _actions.Max(a => a.DurationInMilliseconds);
        }

        public ReadOnlyCollection<AbstractIntervalAction> ChildActions => _actions.AsReadOnly();

        public override void Begin()
        {
            base.Begin();
            foreach (var action in _actions)
            {
                action.Begin();
            }

            if (_actions.All(a => a.IsDone))
            {
                End();
            }
        }

        protected override bool Update(float elapsedTime, float lastUpdateTime)
        {
            foreach (var action in _actions.Where(a => !a.IsDone).ToList())
            {
                action.Step(elapsedTime - lastUpdateTime);
            }

            return _actions.All(a => a.IsDone);
        }

        protected override void OnEnd()
        {
            foreach (var action in _actions.Where(a => a.IsRunning))
            {
                action.End();
            }
        }
    }
}
