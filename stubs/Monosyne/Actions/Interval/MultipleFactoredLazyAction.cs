// Stand-in for the engine's Monosyne.Actions.Interval.MultipleFactoredLazyAction: asks its factory for a new
// action each time it begins and runs that action.
using System;

namespace Monosyne.Actions.Interval
{
    public class MultipleFactoredLazyAction : AbstractIntervalAction
    {
        private readonly Func<AbstractIntervalAction> _factory;

        public MultipleFactoredLazyAction(Func<AbstractIntervalAction> factory)
        {
            _factory = factory;
        }

        protected AbstractIntervalAction Inner { get; private set; }

        public override void Begin()
        {
            base.Begin();
            Inner = CreateInner();
            Inner?.Begin();
            if (Inner == null || Inner.IsDone)
            {
                End();
            }
        }

        protected virtual AbstractIntervalAction CreateInner()
        {
            return _factory();
        }

        protected override bool Update(float elapsedTime, float lastUpdateTime)
        {
            return Inner == null || Inner.Step(elapsedTime - lastUpdateTime);
        }

        protected override void OnEnd()
        {
            if (Inner != null && Inner.IsRunning)
            {
                Inner.End();
            }
        }
    }
}
