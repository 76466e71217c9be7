namespace TelmeRia.Shared.Slot.SlotCommon.Slot231.Config
{
    /// <summary>
    /// One wheel of slot 231's bonus: its sector count and its spin timings (durations in
    /// milliseconds, the rotation frequency in turns).
    /// </summary>
    public class Slot231WheelConfig
    {
        public int SectorsCount { get; set; }
        public int StartDuration { get; set; }
        public int StopDuration { get; set; }
        public int RotationDuration { get; set; }
        public float RotationFrequency { get; set; }
    }
}
