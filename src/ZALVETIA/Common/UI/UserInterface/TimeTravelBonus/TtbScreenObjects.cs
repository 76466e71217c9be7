/*
 * Holds the time travel bonus screen's node collections: hologram items, TV event containers, and
 * the day, month and year text nodes. Each list starts empty and is get-only, so callers can add
 * to it but cannot replace it.
 */
using Monosyne.Scene.V3;
using System.Collections.Generic;

namespace ZALVETIA.Common.UI.UserInterface.TimeTravelBonus
{
    public class TtbScreenObjects
    {
        public List<IReadOnlyCollection<ColorCorrectionNode>> HologramItemsList { get; } = new List<IReadOnlyCollection<ColorCorrectionNode>>();
        public List<ContainerNode> TvEventList { get; } = new List<ContainerNode>();
        public List<IReadOnlyCollection<BitmapTextNode>> DateDayList { get; } = new List<IReadOnlyCollection<BitmapTextNode>>();
        public List<IReadOnlyCollection<BitmapTextNode>> DateMonthList { get; } = new List<IReadOnlyCollection<BitmapTextNode>>();
        public List<IReadOnlyCollection<BitmapTextNode>> DateYearList { get; } = new List<IReadOnlyCollection<BitmapTextNode>>();
    }
}
