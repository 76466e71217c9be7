using Monosyne;
using Monosyne.Components;
using ReelsEngine;
using TelmeRia.Core.Icons;

namespace TelmeRia.Slot.SlotCommon
{
    /// <summary>
    /// Slot params of a machine whose super symbols (SuperSymbols) span several reels and lines: the big icon
    /// enumerator places them on the reels listed in SymbolReels, one group. The reels start OffSet whole symbol
    /// heights up, as with long icons, so a big symbol can come in from above.
    /// </summary>
    public class BigIconsSlotParams : DefaultGraphicsSlotParams
    {
        public int[] SymbolReels { get; set; }

        public int OffSet { get; set; }

        public override IIconEnumerator CreateIconEnumerator()
        {
            return new BigIconEnumerator(ReelCount, LineCount, SuperSymbols, null, SymbolReels == null ? null : new[] { SymbolReels });
        }

        public override IReelsConfig CreateReelConfig(GameComponent so)
        {
            var reelConfig = (DefaultReelsConfig)base.CreateReelConfig(so);
            reelConfig.Offset = new Vector2D(0, -reelConfig.SymbolSize.Y * OffSet);
            return reelConfig;
        }
    }
}
