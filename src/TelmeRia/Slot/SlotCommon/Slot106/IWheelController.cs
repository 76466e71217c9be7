using System;

namespace TelmeRia.Slot.SlotCommon.Slot106
{
    /// <summary>
    /// Spins a wheel of numbered sectors and stops it on one of them.
    /// </summary>
    public interface IWheelController : IDisposable
    {
        event Action<int> SectorChanged;

        event Action WheelStopped;

        /// <summary>
        /// Speeds the wheel up over <paramref name="acceleration"/> milliseconds to <paramref name="frequency"/> turns a second.
        /// </summary>
        void Start(int acceleration, float frequency);

        /// <summary>
        /// Brakes over <paramref name="deceleration"/> milliseconds onto <paramref name="sector"/>;
        /// <paramref name="interval"/> is the time until WheelStopped.
        /// </summary>
        void Stop(int sector, int deceleration, out int interval);
    }
}
