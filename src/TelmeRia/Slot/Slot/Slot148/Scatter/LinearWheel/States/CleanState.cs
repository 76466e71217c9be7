/*
 * Terminal state: it never changes. On each frame it calls ProcessCleaning instead of moving,
 * which unsubscribes the update and releases the stop trigger, so GetDelta goes unused.
 */
namespace TelmeRia.Slot.Slot.Slot148.Scatter.LinearWheel.States
{
    public class CleanState : BaseWheelState
    {
        public CleanState(LinearMovingSystem system, IWheelOfFortuneParameters parameters) : base(system, parameters)
        {
        }

        public override BaseWheelState GetState() => this;

        public override void ProcessMoving(double interval)
        {
            System.ProcessCleaning();
        }

        protected override double GetDelta(double time) => 0;
    }
}
