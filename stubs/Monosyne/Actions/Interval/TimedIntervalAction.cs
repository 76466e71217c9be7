// Stand-in for the engine's Monosyne.Actions.Interval.TimedIntervalAction: runs an action and lasts at least the
// given time, so a sequence waits for it (e.g. an animation started by a delegate).
namespace Monosyne.Actions.Interval
{
    public class TimedIntervalAction : AbstractIntervalAction
    {
        private readonly AbstractIntervalAction _action;

        public TimedIntervalAction(AbstractIntervalAction action, float durationInMilliseconds)
        {
            _action = action;
            DurationInMilliseconds = durationInMilliseconds;
        }

        public override void Begin()
        {
            base.Begin();
            _action.Begin();
        }

        protected override bool Update(float elapsedTime, float lastUpdateTime)
        {
            var actionDone = _action.Step(elapsedTime - lastUpdateTime);
            return actionDone && elapsedTime >= DurationInMilliseconds;
        }

        protected override void OnEnd()
        {
            if (_action.IsRunning)
            {
                _action.End();
            }
        }
    }
}
