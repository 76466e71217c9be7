/*
 * Holds plain settable values for IWheelConfig; InstantWheelStateBuilder reads only Direction and
 * RotationsPerSecond from it.
 */
using TelmeRia.Slot.Wheel;
using ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI.Wheel;

namespace TelmeRia.Shared.Slot.Wheel
{
    /// <summary>
    /// A wheel's spin settings as a machine's config gives them.
    /// </summary>
    public class WheelConfig : IWheelConfig
    {
        public int AccelerateDuration { get; set; }
        public int RotationDuration { get; set; }
        public int DecelerateDuration { get; set; }
        /// <summary>
        /// InstantWheelStateBuilder wraps this value in a RotationSpeed.
        /// </summary>
        public float RotationsPerSecond { get; set; }
        public WheelDirection Direction { get; set; }
        public float StopDistance { get; set; }
        public float DecelerationFactor { get; set; }
    }
}
