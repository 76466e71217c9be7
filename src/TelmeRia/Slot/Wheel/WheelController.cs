/*
 * Spins a wheel through an ordered chain of states driven by the frame pulse, and reports the
 * angle, the sector and the stop. Start resets the chain to an initial state with index -1. Each
 * time the ActionActivator finishes an action, the state whose Index is one higher is prepared
 * with the current angle and the stop sector, and then run. Every angle a state reports updates
 * CurrentAngle and the detected CurrentSector, raising their events. When no next state exists,
 * the wait task completes and WheelStopped fires.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Slot.Wheel.WheelStates;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Wheel
{
    public class WheelController : IWheelController, IDisposable
    {
        private readonly IFramePulse _framePulse;

        /// <summary>
        /// Its index of -1 makes state 0 the first one StartNext picks. Its own action is never
        /// run.
        /// </summary>
        private readonly IWheelState _initState = new EmptyState(-1, new EmptyIntervalAction(0f));

        private IWheelState _currentState;

        private IWheelSector _currentSector;

        private float _currentAngle;

        private ActionActivator _actionActivator;

        /// <summary>
        /// Completed by OnStopped, or by Dispose if the wheel is torn down first.
        /// </summary>
        private TaskCompletionSource<IWheelSector> _stopTcs;

        public event Action<IWheelSector> WheelStopped;

        public event Action<IWheelState> StateChanged;

        public event Action<IWheelSector> SectorChanged;

        public event Action<float> AngleChanged;

        public float CurrentAngle
        {
            get
            {
                return _currentAngle;
            }
            private set
            {
                _currentAngle = value;
                OnAngleChanged();
            }
        }

        public IWheelSector StopSector { get; private set; }

        public IReadOnlyList<IWheelSector> Sectors { get; }

        public IReadOnlyList<IWheelState> States { get; }

        public ISectorDetector SectorDetector { get; }

        public IWheelSector CurrentSector
        {
            get
            {
                return _currentSector;
            }
            private set
            {
                // Raises SectorChanged only when the index actually changes, so further angles
                // inside the same sector make no event. It reads the previous sector, which the
                // constructor always sets.
                var oldSectorIndex = _currentSector.Index;
                _currentSector = value;
                if (oldSectorIndex != value.Index)
                {
                    OnSectorChanged();
                }
            }
        }

        public IWheelState CurrentState
        {
            get
            {
                return _currentState;
            }
            private set
            {
                _currentState = value;
                OnStateChanged();
            }
        }

        /// <summary>
        /// Looks states up by Index, not by list position. List order does not matter, but a gap in
        /// the numbering ends the spin at the gap.
        /// </summary>
        private IWheelState NextState => States.FirstOrDefault(i => i.Index == _currentState.Index + 1);

        /// <summary>
        /// _currentSector is set directly, so no SectorChanged is raised here. First throws if no
        /// sector has startSectorIndex. The AngleChanged raised by setting CurrentAngle happens
        /// before anyone can have subscribed.
        /// </summary>
        public WheelController(IFramePulse framePulse, IReadOnlyList<IWheelSector> sectors, IReadOnlyList<IWheelState> states,
            ISectorDetector sectorDetector, int startSectorIndex = 0)
        {
            _framePulse = framePulse;
            Sectors = sectors;
            States = states;
            SectorDetector = sectorDetector;

            _currentSector = Sectors.First(i => i.Index == startSectorIndex);
            CurrentAngle = _currentSector.Segment.StartAngle;
        }

        /// <summary>
        /// Calling Start again begins a fresh chain from state 0, with a new wait task and a new
        /// activator.
        /// </summary>
        public void Start(IWheelSector stopSector)
        {
            if (CurrentState != null)
            {
                CurrentState.AngleChanged -= OnAngleChanged;
            }

            CurrentState = _initState;
            StopSector = stopSector;

            _stopTcs = new TaskCompletionSource<IWheelSector>();

            // The activator's Ended event drives the chain: each finished action calls StartNext.
            _actionActivator = new ActionActivator(_framePulse, null);
            _actionActivator.Ended += StartNext;

            StartNext();
        }

        public Task<IWheelSector> WaitStopAsync()
        {
            return _stopTcs.Task;
        }

        /// <summary>
        /// The state must be prepared before its Action is read. The controller subscribes to the
        /// state's angle before the activator starts the action.
        /// </summary>
        private void StartNext()
        {
            var nextState = NextState;

            if (nextState == null)
            {
                OnStopped();
                return;
            }

            if (CurrentState != null)
            {
                CurrentState.AngleChanged -= OnAngleChanged;
            }

            CurrentState = nextState;
            CurrentState.PrepareAction(_currentAngle, StopSector);

            var action = CurrentState.Action;
            CurrentState.AngleChanged += OnAngleChanged;
            _actionActivator.Action = action;
            _actionActivator.Start();
        }

        /// <summary>
        /// The sector is the first one in Sectors that the detector accepts. First throws if the
        /// angle falls in no sector, so the segments must cover every angle the states report.
        /// </summary>
        private void OnAngleChanged(float angle)
        {
            CurrentAngle = angle;

            CurrentSector = Sectors.First(s => SectorDetector.IsCurrentSector(s, angle));
        }

        /// <summary>
        /// Unsubscribes StartNext so a later end of the activator does not advance further. It then
        /// completes the wait task and raises WheelStopped, both with the stop sector.
        /// </summary>
        protected void OnStopped()
        {
            _actionActivator.Ended -= StartNext;
            _stopTcs.SetResult(StopSector);
            WheelStopped?.Invoke(StopSector);
        }

        protected void OnStateChanged()
        {
            StateChanged?.Invoke(_currentState);
        }

        protected void OnSectorChanged()
        {
            SectorChanged?.Invoke(_currentSector);
        }

        protected void OnAngleChanged()
        {
            AngleChanged?.Invoke(CurrentAngle);
        }

        /// <summary>
        /// TrySetResult releases a pending WaitStopAsync with the stop sector and does nothing if
        /// the task is already done. Every sector's content is disposed here, so the sectors are
        /// not usable afterwards.
        /// </summary>
        public void Dispose()
        {
            if (_actionActivator != null)
            {
                _actionActivator.Ended -= StartNext;
            }

            _stopTcs?.TrySetResult(StopSector);

            if (CurrentState != null)
            {
                CurrentState.AngleChanged -= OnAngleChanged;
            }

            Sectors.ForEach(i => i.Content.Dispose());
        }
    }
}
