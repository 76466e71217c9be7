/*
 * Steady phase after acceleration: it never changes state on its own and moves by a constant
 * MovingDelta each frame.
 */
namespace TelmeRia.Slot.Slot.Slot148.Scatter.LinearWheel.States
{
    public class MovingState : BaseWheelState
    {
        public MovingState(LinearMovingSystem system, IWheelOfFortuneParameters parameters) : base(system, parameters)
        {
        }

        public override BaseWheelState GetState() => this;

        protected override double GetDelta(double time) => Parameters.MovingDelta;
    }
}
