// Stand-in for the engine's Monosyne.Actions.FuncIntervalAction: calls a delegate when it begins. With
// useEndOfFrame it ends at once, so a sequence goes on in the same frame; otherwise it ends on the next frame. The
// stand-in's frame loop does not scale time, so isTimeScalingEnable changes nothing.
using System;
using Monosyne.Actions.Interval;

namespace Monosyne.Actions
{
    public class FuncIntervalAction : AbstractIntervalAction
    {
        private readonly Action _action;
        private readonly bool _instant;

        public FuncIntervalAction(Action action, bool useEndOfFrame = true, bool isTimeScalingEnable = false)
        {
            _action = action;
            _instant = useEndOfFrame;
        }

        public override void Begin()
        {
            base.Begin();
            _action?.Invoke();
            if (_instant)
            {
                End();
            }
        }

        protected override bool Update(float elapsedTime, float lastUpdateTime)
        {
            return true;
        }
    }
}
