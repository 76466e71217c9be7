using ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI.Wheel;

namespace TelmeRia.Slot.Wheel
{
    /// <summary>
    /// How a wheel spins: the durations of its stages in milliseconds (speed up, constant
    /// rotation, slow down), its speed in rotations per second, its direction, where in the
    /// sector it stops (0 to 1 of the sector) and how much slower it turns when it slows down.
    /// </summary>
    public interface IWheelConfig
    {
        int AccelerateDuration { get; }
        int RotationDuration { get; }
        int DecelerateDuration { get; }
        float RotationsPerSecond { get; }
        WheelDirection Direction { get; }
        float StopDistance { get; }
        float DecelerationFactor { get; }
    }
}
