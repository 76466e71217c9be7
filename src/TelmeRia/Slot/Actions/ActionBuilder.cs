using System;
using System.Collections.Generic;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Actions
{
    /// <summary>
    /// Collects actions step by step; each Add appends one step and returns the builder, so the calls
    /// chain. Build joins the steps by the build type: together for Parallel, otherwise one after
    /// another in the order they were added. The conditions of the ...If steps are read when the step
    /// begins, not when it is added.
    /// </summary>
    public abstract class ActionBuilder<T> where T : ActionBuilder<T>
    {
        private readonly List<AbstractIntervalAction> _actions = new List<AbstractIntervalAction>();
        private readonly BuildType _buildType;

        protected ActionBuilder(BuildType buildType)
        {
            _buildType = buildType;
        }

        public T AddCustom(AbstractIntervalAction action)
        {
            _actions.Add(action);
            return (T)this;
        }

        public T AddCustomIf(AbstractIntervalAction action, Func<bool> condition)
        {
            return AddCustom(new LazyAction(() => condition() ? action : new EmptyIntervalAction()));
        }

        public T AddDelay(float delay)
        {
            return AddCustom(new DelayAction(delay));
        }

        public T AddDelayIf(float delay, Func<bool> condition)
        {
            return AddCustomIf(new DelayAction(delay), condition);
        }

        public AbstractIntervalAction Build()
        {
            return Join(_actions, _buildType);
        }

        protected static AbstractIntervalAction Join(IEnumerable<AbstractIntervalAction> actions, BuildType buildType)
        {
            return buildType == BuildType.Parallel ? new ParallelInterval(actions) : new SequenceInterval(actions);
        }
    }
}
