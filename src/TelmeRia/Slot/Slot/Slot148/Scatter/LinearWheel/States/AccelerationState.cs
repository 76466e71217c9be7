/*
 * Ramps the step linearly from MinimumDelta to MovingDelta over Acceleration time, then hands over
 * to MovingState. With Slot148 values of 8, 20 and 2000, time 1000 gives 8 + 1000 × 12 / 2000 =
 * 14.
 */
namespace TelmeRia.Slot.Slot.Slot148.Scatter.LinearWheel.States
{
    public class AccelerationState : BaseWheelState
    {
        public AccelerationState(LinearMovingSystem system, IWheelOfFortuneParameters parameters) : base(system, parameters)
        {
        }

        public override BaseWheelState GetState()
        {
            // A non-positive Acceleration skips the ramp at once.
            return Parameters.Acceleration <= 0 || System.Interval >= Parameters.Acceleration
                ? new MovingState(System, Parameters) : this;
        }

        protected override double GetDelta(double time)
        {
            return Parameters.Acceleration - time <= 0
                ? Parameters.MovingDelta
                : Parameters.MinimumDelta + time * (Parameters.MovingDelta - Parameters.MinimumDelta)
                    / Parameters.Acceleration;
        }
    }
}
