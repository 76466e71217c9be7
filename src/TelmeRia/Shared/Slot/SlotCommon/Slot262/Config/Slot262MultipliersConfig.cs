using System;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot262.Config
{
    /// <summary>
    /// The multiplier icons of slot 262: active and inactive ones of the regular game, those of
    /// free spins, the icon put in their place, and the animation state of each multiplier.
    /// </summary>
    public class Slot262MultipliersConfig : ISlot262MultipliersConfig
    {
        public int EngineIndex { get; set; }

        public IList<int> RegularActiveMultiplierIcons { get; set; } = new List<int>();

        public IList<int> RegularInactiveMultiplierIcons { get; set; } = new List<int>();

        public IList<int> FreeSpinsMultiplierIcons { get; set; } = new List<int>();

        public int MultiplierSubstituteIcon { get; set; }

        /// <summary>
        /// The regular active, regular inactive and free spins multiplier icons, in that order.
        /// </summary>
        public IList<int> AllMultiplierIcons =>
            RegularActiveMultiplierIcons.Concat(RegularInactiveMultiplierIcons).Concat(FreeSpinsMultiplierIcons).ToList();

        public IList<Tuple<int, string>> StateByMultiplier { get; set; } = new List<Tuple<int, string>>();

        public int SubstituteRemoveDelay { get; set; }

        public float MultiplierAnimationDelayDivider { get; set; } = 1;
    }
}
