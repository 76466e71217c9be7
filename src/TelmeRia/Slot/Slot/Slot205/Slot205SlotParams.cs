/*
 * Sets the game's reel layout and icon roles for the shared slot setup: 5 reels of 4 lines,
 * scatter and wild lists from the constants, low icons and super symbols. It also creates the
 * game's symbol enumerator and resource naming convention.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.SlotCommon;
using ReelsEngine;
using SceneVersion = ContentSystem.Scenes.SceneVersion;

namespace TelmeRia.Slot.Slot.Slot205
{
    internal class Slot205SlotParams : SymbolIconsSlotParams
    {
        public Slot205SlotParams()
        {
            SceneVersion = SceneVersion.V3;
            LineCount = 4;
            ReelCount = 5;
            BonusIcons = new List<IconDescr>();
            // The low icons are IDs 7 through 11.
            LowIcons = Enumerable.Range(7, 5).ToList();
            ScatterIcons = Slot205Constants.ScatterIconIds.Select(i => new IconDescr(i, 1)).ToList();
            WildIcons = Slot205Constants.WildIconIds.Select(i => new IconDescr(i, 1)).ToList();
            // Every wild ID except 23 becomes a Symbol(x, 4, 1), added after Symbol(3, 2, 1).
            var flamingoIcons = Slot205Constants.WildIconIds.Where(x => x != 23).Select(x => new Symbol(x, 4, 1)).ToList();
            SuperSymbols = new List<Symbol>() {new Symbol(3, 2, 1)};
            SuperSymbols.AddRange(flamingoIcons);
        }

        public override IIconEnumerator CreateIconEnumerator()
        {
            // The arguments 5 and 4 repeat the reel and line counts set in the constructor.
            return new Slot205SymbolEnumerator(5, 4, SuperSymbols, CorrectionFunc);
        }
        
        public override IResourceNameConvention CreateResourceConvention()
        {
            return new SeparatedResourceNameConvention();
        }
    }
}
