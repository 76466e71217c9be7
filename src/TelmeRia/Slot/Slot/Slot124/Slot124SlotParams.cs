using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.SlotCommon;
using ReelsEngine;
using SceneVersion = ContentSystem.Scenes.SceneVersion;

namespace TelmeRia.Slot.Slot.Slot124
{
    /// <summary>
    /// 5x3 reels. The nudging icons (the ordinary one and the free-spins x2/x3/x4 ones) are
    /// 3-high stacked symbols; their substitutes and the ordinary nudging icon are the wilds.
    /// </summary>
    public class Slot124SlotParams : SymbolIconsSlotParams
    {
        public Slot124SlotParams()
        {
            SceneVersion = SceneVersion.V3;
            ReelCount = 5;
            LineCount = 3;
            BonusIcons = new List<IconDescr> { new IconDescr(Slot124Constants.BonusIconIndex, 1) };
            ScatterIcons = new List<IconDescr> { new IconDescr(Slot124Constants.ScatterIconIndex, 1) };
            WildIcons = new[]
                {
                    Slot124Constants.OrdinaryNudgingIconIndex,
                    Slot124Constants.FreeSpinsSubstituteNudgingIconX2Index,
                    Slot124Constants.FreeSpinsSubstituteNudgingIconX3Index,
                    Slot124Constants.FreeSpinsSubstituteNudgingIconX4Index
                }
                .Select(i => new IconDescr(i, 1)).ToList();
            // Regular icons lie between the ordinary nudging icon (2) and the free-spins ones
            // (14); the four highest ids are the low icons, as in Slot190 which reuses this
            // enumerator.
            LowIcons = Enumerable.Range(10, 4).ToList();
            SuperSymbols = new[]
                {
                    Slot124Constants.OrdinaryNudgingIconIndex,
                    Slot124Constants.FreeSpinsNudgingIconX2Index,
                    Slot124Constants.FreeSpinsNudgingIconX3Index,
                    Slot124Constants.FreeSpinsNudgingIconX4Index
                }
                .Select(i => new Symbol(i, 3, 1)).ToList();
        }

        public override IIconEnumerator CreateIconEnumerator()
        {
            return new Slot124SymbolEnumerator(ReelCount, LineCount, SuperSymbols, CorrectionFunc);
        }

        public override IResourceNameConvention CreateResourceConvention()
        {
            return new SeparatedResourceNameConvention();
        }
    }
}
