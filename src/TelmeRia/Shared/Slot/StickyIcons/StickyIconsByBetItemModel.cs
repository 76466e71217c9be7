using System.Collections.Generic;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.Models;

namespace TelmeRia.Shared.Slot.StickyIcons
{
    /// <summary>
    /// The icons that stay on the reels at one bet level.
    /// </summary>
    public class StickyIconsByBetItemModel : BetItemModel
    {
        public IList<IconIndex> IconIndexes { get; }

        public StickyIconsByBetItemModel(double betValue, IList<IconIndex> iconIndexes) : base(betValue)
        {
            IconIndexes = iconIndexes;
        }
    }
}
