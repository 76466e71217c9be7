/*
 * Timing settings for two wheels with identical per-wheel defaults (start 1000, stop 10000,
 * rotation 100, frequency 1), plus one shared min/max idle animation interval of 5000 to 7000.
 */
namespace TelmeRia.Slot.SlotCommon.Slot196
{
    public class Slot196WheelsConfig
    {
        public int Wheel1StartDuration { get; set; } = 1000;

        public int Wheel1StopDuration { get; set; } = 10000;

        public int Wheel1RotationDuration { get; set; } = 100;
        
        /// <summary>
        /// A float, so fractional frequencies are allowed.
        /// </summary>
        public float Wheel1RotationFrequency { get; set; } = 1f;
        
        public int Wheel2StartDuration { get; set; } = 1000;

        public int Wheel2StopDuration { get; set; } = 10000;

        public int Wheel2RotationDuration { get; set; } = 100;
        
        public float Wheel2RotationFrequency { get; set; } = 1f;

        public int IdleAnimationMinInterval { get; set; } = 5000;

        public int IdleAnimationMaxInterval { get; set; } = 7000;
    }
}
