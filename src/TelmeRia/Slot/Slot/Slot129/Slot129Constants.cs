using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot129
{
    /// <summary>
    /// Icon ids and reel layout of Slot129, shared by the machines built on it (140, 263).
    /// </summary>
    public static class Slot129Constants
    {
        /// <summary>
        /// The bonus and the scatter icon, as in Slot124 (0 and 1).
        /// </summary>
        public static readonly List<int> ScatterIconIds = new List<int> { 0, 1 };

        /// <summary>
        /// Rows of each reel of the 4-line rhombus layout; the same heights as Slot210's 4-line
        /// rhombus.
        /// </summary>
        public static readonly IReadOnlyList<int> ReelsHeight = new[] { 4, 3, 4, 3, 4 };
    }
}
