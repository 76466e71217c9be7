/*
 * Writes random regular icons onto the stopped reel grids, reusing the reel engines and
 * random-reels config held by the base provider; each cell gets an independent draw.
 */
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotCommon.Slot262.Config;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Slot.Slot262.StickyIcons.RandomReels;
using Monosyne.Ext.Utils;
using ReelsEngine.Components;

namespace TelmeRia.Slot.Slot.Slot264.ResponseProvider
{
    internal class Slot264RandomReelsProvider: Slot262RandomReelsProvider
    {
        public Slot264RandomReelsProvider(ISlotSwitchEngineConfig switcherConfig, ISlot262RandomReelsConfig randomReelsConfig, IMultiReelEngine multiReelEngine) : base(switcherConfig, randomReelsConfig, multiReelEngine)
        {
        }

        public override void SetRandomBaseReels()
        {
            foreach (var reelEngine in _regularReelEngines.Value)
            {
                // The drawable-index component is looked up per engine because each engine has its
                // own entities engine, and the index is then reused for every cell.
                var iconIndex = reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
                var reelCount = reelEngine.ReelConfig.ReelCount;
                var lineCount = reelEngine.ReelConfig.LineCount;
                for (var reelIndex = 0; reelIndex < reelCount; reelIndex++)
                {
                    for (var lineIndex = 0; lineIndex < lineCount; lineIndex++)
                    {
                        var stopedEntity = reelEngine.GetStopedEntity(reelIndex, lineIndex);
                        // Positions with no stopped entity are skipped; draws are independent, so
                        // icons can repeat, e.g. a 5-reel, 3-line grid makes 15 separate draws.
                        stopedEntity?.Set(iconIndex, _randomReelsConfig.RegularIconsIds.RandomElement());
                    }
                }
            }
        }
    }
}
