/*
 * Holds configured icon id lists; the switcher reads LowIcons to fill reels with random icons
 * during recovery.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot283
{
    public class Slot283SubstituteConfig
    {
        public IList<int> SubstituteIcons { get; set; }
        public IList<int> EmptyIcons { get; set; }
        /// <summary>
        /// The switcher reads only the first and last entries, as the bounds for random reel icons.
        /// At least one entry is needed.
        /// </summary>
        public IList<int> LowIcons { get; set; }
    }
}
