/*
 * Fixed graphics parameters for this slot. Reel and line counts come from the config. It also sets
 * V3 scenes, the full-bet footer, one wild icon descriptor and one scatter icon descriptor, an
 * empty bonus list, and separated resource naming.
 */
using System.Collections.Generic;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.LoaderTool;
using ContentSystem.Scenes;
using TelmeRia.Shared.Slot.SlotCommon.Slot260;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot260
{
    internal class Slot260SlotParams : DefaultGraphicsSlotParams
    {
        public Slot260SlotParams(ISlot260RegularConfig config)
        {
            ReelCount = config.ReelCount;
            LineCount = config.LineCount;
            
            SceneVersion = SceneVersion.V3;

            FooterType = SlotCommon.FooterType.BetFull;

            WildIcons = new List<IconDescr> { new IconDescr(12, 1) };
            ScatterIcons = new List<IconDescr> { new IconDescr(13, 1) };
            // An empty list, not null, so code that reads the bonus icons gets no entries instead
            // of a null reference.
            BonusIcons = new List<IconDescr>();
        }

        public override IResourceNameConvention CreateResourceConvention()
        {
            return new SeparatedResourceNameConvention();
        }
    }
}
