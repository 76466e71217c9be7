/*
 * Keeps the wheel at full MovingDelta speed once a stop sector is known, asks the direction helper
 * on each frame whether that sector is near enough to start slowing, and then hands the same
 * sector and helper to StopState.
 */
using TelmeRia.Slot.Slot.Slot148.Scatter.LinearWheel.DirectionHelpers;

namespace TelmeRia.Slot.Slot.Slot148.Scatter.LinearWheel.States
{
    /// <summary>
    /// Moves at full speed until the target sector is within StartDecelerationItemsCount, then
    /// hands over to StopState.
    /// </summary>
    public class BringingState : BaseWheelState
    {
        private readonly int _stopSector;
        private readonly IDirectionHelper _helper;

        public BringingState(LinearMovingSystem system, IWheelOfFortuneParameters parameters, 
            int stopSector, IDirectionHelper helper) : base(system, parameters)
        {
            _stopSector = stopSector;
            _helper = helper;
        }

        public override BaseWheelState GetState()
        {
            // The system stores the returned state, so after the switch this check stops running.
            return !_helper.IsDecelerationActive(_stopSector) ? this :
                new StopState(System, Parameters, _stopSector, _helper);
        }

        protected override double GetDelta(double time)
        {
            // The elapsed time is ignored, so speed stays constant however long bringing lasts.
            return Parameters.MovingDelta;
        }
    }
}
