namespace TelmeRia.Slot.Slot.Slot148.Scatter.LinearWheel
{
    /// <summary>
    /// Tuning values for the linear wheel: start speed, slowdown and when the slowdown begins.
    /// </summary>
    public interface IWheelOfFortuneParameters
    {
        /// <summary>
        /// Start acceleration for linear wheel
        /// </summary>
        int Acceleration { get; }

        /// <summary>
        /// Rotation duration
        /// </summary>
        int Rotation { get; }

        /// <summary>
        /// Start moving delta
        /// </summary>
        float MovingDelta { get; }

        /// <summary>
        /// Minimum delta
        /// </summary>
        float MinimumDelta { get; }

        float DecelerationFactor { get; }

        int StartDecelerationItemsCount { get; }
    }
}
