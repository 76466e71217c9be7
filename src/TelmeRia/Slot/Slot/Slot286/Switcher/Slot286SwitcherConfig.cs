/*
 * Defaults for mode switching: four engines, scene nodes named from "slot_{0}", and low icon ids 4
 * through 12 used to refill the reels.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot286.Switcher
{
	public class Slot286SwitcherConfig
	{
		public int EngineSizesCount { get; set; } = 4;

		public string SlotObjectNamePattern { get; set; } = "slot_{0}";

        public IList<int> LowIcons { get; set; } = new List<int>
        {
            4,5,6,7,8,9,10,11,12
        };
    }
}
