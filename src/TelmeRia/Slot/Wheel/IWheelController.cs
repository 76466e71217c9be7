/*
 * Lets a caller run a wheel spin: Start takes the sector the wheel must stop on, the events report
 * changes of angle, state and sector as well as the stop, and WaitStopAsync gives the stopped
 * sector as an awaitable task.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Wheel
{
    /// <summary>
    /// Spins a wheel through its states and stops it on the given sector.
    /// </summary>
    public interface IWheelController : IDisposable
    {
        event Action<IWheelSector> WheelStopped;

        event Action<IWheelState> StateChanged;

        event Action<IWheelSector> SectorChanged;

        event Action<float> AngleChanged;

        IReadOnlyList<IWheelSector> Sectors { get; }

        IReadOnlyList<IWheelState> States { get; }

        ISectorDetector SectorDetector { get; }

        float CurrentAngle { get; }

        IWheelSector CurrentSector { get; }

        IWheelSector StopSector { get; }

        IWheelState CurrentState { get; }

        void Start(IWheelSector stopSector);

        Task<IWheelSector> WaitStopAsync();
    }
}
