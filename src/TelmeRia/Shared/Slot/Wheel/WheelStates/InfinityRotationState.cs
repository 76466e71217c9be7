using Monosyne.Actions.Interval;
using TelmeRia.Slot.Wheel;
using TelmeRia.Slot.Wheel.WheelStates;

namespace TelmeRia.Shared.Slot.Wheel.WheelStates
{
    /// <summary>
    /// Idle spin: repeats its turn (Duration long) until Complete is called, then the wheel moves on to the
    /// next state from the angle it has reached. A Complete that comes before the state starts lets it run
    /// a single turn.
    /// </summary>
    public class InfinityRotationState : RotationState
    {
        private RepeatInterval _loop;
        private bool _completed;

        public override AbstractIntervalAction Action => (AbstractIntervalAction) _loop ?? _action;

        public override void PrepareAction(float currentAngle, IWheelSector stopSector)
        {
            base.PrepareAction(currentAngle, stopSector);
            _loop = _completed ? null : new RepeatInterval(_action);
            _completed = false;
        }

        public void Complete()
        {
            _completed = true;
            _loop?.End();
        }

        protected override void OnActionDone()
        {
            // One turn ended while the loop goes on: keep the handlers for the next turn.
            if (_loop != null && !_loop.IsDone) return;
            base.OnActionDone();
        }
    }
}
