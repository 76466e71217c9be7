using System.Collections.Generic;
using TelmeRia.Core.BaseGame;

namespace TelmeRia.Shared.Slot.StickyIcons
{
    /// <summary>
    /// The sticky icons a spin response gives for one bet.
    /// </summary>
    public class StickyIconsByBetItem
    {
        public double BetValue { get; set; }

        public List<IconIndex> Icons { get; set; }
    }
}
