/*
 * Default chest settings behind the chest interface. They hold three progressive ids, three wild
 * ids and three substitute ids, one of each per chest, plus a sound holder name, an icon animation
 * name and two delays.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.Config.NRE;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.SlotCommon.Slot237
{
    public class Slot237ChestConfig : ISlot237ChestConfig
    {
        public IList<int> ChestProgressiveIds { get; set; } = new List<int> {0, 1, 2};

        public IList<int> ChestWildIds { get; set; } = new List<int> {14, 15, 16};

        public string SoundHolderName { get; set; } = "wild_sound";
        public string IconAnimationName { get; set; } = string.Empty;

        /// <summary>
        /// The default substitute ids 17 to 19 follow the wild ids 14 to 16.
        /// </summary>
        public IList<int> ChestWildSubstituteIds { get; set; } = new List<int> {17, 18, 19};
        public int DelayBeforeFly { get; set; } = 750;
        public int DelayBeforeSubstitute { get; set; } = 200;
    }
}
