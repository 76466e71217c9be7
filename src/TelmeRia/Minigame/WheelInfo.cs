using System;
using System.Collections.Generic;
using TelmeRia.Slot.SlotCommon.Slot106;

namespace TelmeRia.Minigame
{
    /// <summary>
    /// One wheel of a wheel bonus game: its timings (in milliseconds) and, while it plays, its controller.
    /// </summary>
    public class WheelInfo
    {
        public int Index { get; set; }

        public int SectorsCount { get; set; }

        public int StartDuration { get; set; }

        public int StopDuration { get; set; }

        public int RotationDuration { get; set; }

        /// <summary>
        /// Turns a second at full speed.
        /// </summary>
        public float RotationFrequency { get; set; }

        /// <summary>
        /// Sector state name for a prize icon.
        /// </summary>
        public Func<long, string> StateGetter { get; set; }

        public Action<int> SectorChanged { get; set; }

        public IWheelController Controller { get; set; }

        public Dictionary<string, object> Properties { get; set; }

        /// <summary>
        /// A copy to play with, so that the controller and callbacks set on it stay off the original.
        /// </summary>
        public WheelInfo Clone()
        {
            return (WheelInfo)MemberwiseClone();
        }
    }
}
