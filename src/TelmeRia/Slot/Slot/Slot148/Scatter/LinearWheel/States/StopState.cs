/*
 * Slows the wheel onto a chosen sector, starting from MovingDelta. Once the target is within the
 * deceleration range, it shrinks the step each frame. It lands exactly when the remaining distance
 * fits within the current step, and the next GetState then switches to CleanState.
 */
using TelmeRia.Slot.Slot.Slot148.Scatter.LinearWheel.DirectionHelpers;

namespace TelmeRia.Slot.Slot.Slot148.Scatter.LinearWheel.States
{
    public class StopState : BaseWheelState
    {
        private readonly IDirectionHelper _helper;
        private readonly int _stopSector;

        private bool _isStopped;
        private float _currentDelta;

        public StopState(LinearMovingSystem system, IWheelOfFortuneParameters parameters, 
            int stopSector, IDirectionHelper helper) : base(system, parameters)
        {
            _stopSector = stopSector;
            _helper = helper;

            _currentDelta = Parameters.MovingDelta;
        }

        public override BaseWheelState GetState()
        {
            return _isStopped ? new CleanState(System, Parameters) : this;
        }

        protected override double GetDelta(double time)
        {
            // The landing check comes first. The remaining distance replaces the step, so the
            // item's edge meets the stop holder exactly.
            if (_helper.IsDecelerationActive(_stopSector) && _helper.TryGetDelta(_stopSector,
                _currentDelta, out var delta))
            {
                _isStopped = true;
                return delta;
            }

            if (_helper.IsDecelerationActive(_stopSector) && _currentDelta > Parameters.MinimumDelta)
                _currentDelta -= Parameters.MovingDelta * Parameters.DecelerationFactor;

            return _currentDelta;
        }
    }
}
