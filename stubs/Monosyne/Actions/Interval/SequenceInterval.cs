// Stand-in for the engine's Monosyne.Actions.Interval.SequenceInterval: runs its actions one after another;
// actions that end as they begin are passed in the same frame.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Monosyne.Actions.Interval
{
    public class SequenceInterval : AbstractIntervalAction
    {
        private readonly List<AbstractIntervalAction> _actions;
        private int _index;

        public SequenceInterval(params AbstractIntervalAction[] actions) : this((IEnumerable<AbstractIntervalAction>)actions)
        {
        }

        public SequenceInterval(IEnumerable<AbstractIntervalAction> actions)
        {
            _actions = new List<AbstractIntervalAction>();
            foreach (var action in actions)
                AddAction(action);
        }

        public ReadOnlyCollection<AbstractIntervalAction> ChildActions => _actions.AsReadOnly();

        protected void AddAction(AbstractIntervalAction action)
        {
            if (action == null)
                return;
            _actions.Add(action);
            DurationInMilliseconds += System.Math.Max(action.DurationInMilliseconds, 0f);
        }

        public override void Begin()
        {
            base.Begin();
            _index = 0;
            if (_actions.Count > 0)
            {
                _actions[0].Begin();
            }

            Pass();
        }

        protected override bool Update(float elapsedTime, float lastUpdateTime)
        {
            if (_index < _actions.Count)
            {
                _actions[_index].Step(elapsedTime - lastUpdateTime);
            }

            return Pass();
        }

        private bool Pass()
        {
            while (_index < _actions.Count && _actions[_index].IsDone)
            {
                _index++;
                if (_index < _actions.Count)
                {
                    _actions[_index].Begin();
                }
            }

            if (_index >= _actions.Count && !IsDone && IsRunning)
            {
                End();
            }

            return _index >= _actions.Count;
        }

        protected override void OnEnd()
        {
            if (_index < _actions.Count && _actions[_index].IsRunning)
            {
                _actions[_index].End();
            }
        }
    }
}
