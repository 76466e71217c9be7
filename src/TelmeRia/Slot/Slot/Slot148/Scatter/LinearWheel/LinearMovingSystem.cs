/*
 * Runs the wheel frame by frame. Start resets Interval, subscribes Update to the frame pulse and
 * enters acceleration. On each pulse the current state may hand over to its successor and then
 * requests a step through ProcessMoving. ProcessMoving moves the items, recycles the head if
 * needed and raises SectorChanged when the sector under the stop holder changes. Stop installs a
 * stopping state with a semaphore, which ProcessCleaning releases once the run ends. Cancel and
 * ProcessCleaning both unsubscribe from the pulse.
 */
using Monosyne;
using System;
using System.Threading;
using TelmeRia.Slot.Slot.Slot148.Scatter.LinearWheel.DirectionHelpers;
using TelmeRia.Slot.Slot.Slot148.Scatter.LinearWheel.States;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot148.Scatter.LinearWheel
{
    public class LinearMovingSystem
    {
        #region Events

        public event Action<int> SectorChanged;
        /// <summary>
        /// Sum of the filtered frame times since Start, passed to the states as their time
        /// argument. It is updated after each move, so a frame uses the time accumulated up to the
        /// previous frame.
        /// </summary>
        public double Interval { get; private set; }

        #endregion

        private readonly IDirectionHelper _helper;
        private readonly MedianFilter _median;
        private readonly IFramePulse _pulse;
        private readonly IWheelOfFortuneParameters _parameters;

        private int _currentSector;
        private SemaphoreSlim _trigger;
        private BaseWheelState _currentState;

        public LinearMovingSystem(IFramePulse pulse, IDirectionHelper helper, IWheelOfFortuneParameters parameters)
        {
            _helper = helper;
            _pulse = pulse;
            _parameters = parameters;

            _median = new MedianFilter(8, 75);
            // Seeded from the starting layout, so the first frame raises SectorChanged only if the
            // sector actually changed.
            _currentSector = _helper.GetCurrentSector();
        }

        public void Start()
        {
            Interval = 0;
            _pulse.FramePulsate += Update;

            _currentState = new AccelerationState(this, _parameters);
        }

        public void ProcessMoving(double position)
        {
            _helper.Move(position);
            // Only one item is recycled per call, so a single step is expected to stay below one
            // item width.
            if (_helper.IsNeedSwap)
                _helper.Swap();

            // Checked after the swap, so the hit test sees this frame's final positions.
            SetCurrentSector();
        }

        public void Stop(int stopSector, SemaphoreSlim trigger)
        {
            _trigger = trigger;
            // Replaces whatever state is running; the trigger is released later by
            // ProcessCleaning.
            _currentState = new BringingState(this, _parameters, stopSector, _helper);
        }

        public void Cancel()
        {
            // Halts the wheel where it is, without landing on a sector, for a bonus that ends
            // before Stop is asked.
            _pulse.FramePulsate -= Update;
        }

        public void ProcessCleaning()
        {
            _pulse.FramePulsate -= Update;
            // Null when the run ends without Stop. Otherwise the waiting caller is released once
            // and the semaphore is disposed.
            if (_trigger != null)
            {
                _trigger.Release();
                _trigger.Dispose();
            }
        }

        private void Update(float elapsedTime)
        {
            // The transition happens before the move, so a new state's step already applies in
            // this frame.
            _currentState = _currentState.GetState();
            _currentState.ProcessMoving(Interval);
            SetInterval(elapsedTime);
        }

        private void SetInterval(float elapsedTime)
        {
            _median.AddValue(elapsedTime, out var result);
            Interval += result;
        }

        private void SetCurrentSector()
        {
            int sector = _helper.GetCurrentSector();
            // Fires on each change, including moves into and out of -1 when the shown helpers find
            // no item under the holder.
            if (sector != _currentSector)
            {
                SectorChanged?.Invoke(sector);
                _currentSector = sector;
            }
        }
    }
}
