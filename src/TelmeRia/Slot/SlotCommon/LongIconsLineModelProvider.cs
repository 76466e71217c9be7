using System.Collections.Generic;
using TelmeRia.Core.Lines;
using TelmeRia.Slot.Common.LineModel;
using Monosyne.Polyline;

namespace TelmeRia.Slot.SlotCommon
{
    /// <summary>
    /// The line model of machines with long icons: symbols are outlined by their own bound, and the expanded wilds
    /// by their reel's.
    /// </summary>
    public class LongIconsLineModelProvider : DefaultLineModelProvider
    {
        private readonly List<int> _expandedWilds;

        public LongIconsLineModelProvider(List<int> expandedWilds)
        {
            _expandedWilds = expandedWilds;
        }

        protected override ILineModel CreateLineModel(PolylineSheet lines, PolylineSheet symbolsBound, PolylineSheet reelsBound, float lineWidth)
        {
            return new LongIconsLineModel(lines, symbolsBound, reelsBound, lineWidth, _expandedWilds);
        }
    }
}
