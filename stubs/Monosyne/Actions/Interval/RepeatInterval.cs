// Stand-in for the engine's Monosyne.Actions.Interval.RepeatInterval: runs an action the given number of times;
// zero or less repeats it until the repeat is ended.
namespace Monosyne.Actions.Interval
{
    public class RepeatInterval : AbstractIntervalAction
    {
        private readonly AbstractIntervalAction _action;
        private readonly int _times;
        private int _count;

        public RepeatInterval(AbstractIntervalAction actions, int repeatTimes = 0)
        {
            _action = actions;
            _times = repeatTimes;
            DurationInMilliseconds = repeatTimes > 0 ? actions.DurationInMilliseconds * repeatTimes : -1f;
        }

        public override void Begin()
        {
            base.Begin();
            _count = 0;
            _action.Begin();
        }

        protected override bool Update(float elapsedTime, float lastUpdateTime)
        {
            if (_action.Step(elapsedTime - lastUpdateTime))
            {
                _count++;
                if (_times > 0 && _count >= _times)
                {
                    return true;
                }

                _action.Begin();
            }

            return false;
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
