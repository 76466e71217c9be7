using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot276
{
    /// <summary>
    /// The free spins of slot 276: the scatter icon and the hunter's scatter that replaces it, the
    /// key icons, the icons that play a landing animation and the wait after the scatter.
    /// </summary>
    public class Slot276FreeSpinsConfig
    {
        public int ScatterIcon { get; set; }

        public int HunterScatterIcon { get; set; }

        public List<int> KeyIcons { get; set; } = new List<int>();

        public IList<int> LandingIcons { get; set; } = new List<int>();

        public int AfterScatterDelay { get; set; }
    }
}
