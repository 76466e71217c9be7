/*
 * Fills reels with random icon ids drawn from the configured regular or respin icon lists, so the
 * reels show random symbols rather than spin results. Regular and respin reel engines are picked
 * from the multi-engine through the switcher config's mode index lists. They are resolved lazily
 * on first use, then cached for the provider's lifetime. Each write goes straight into the
 * drawable index component of a stopped entity.
 */
using TelmeRia.Core;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotCommon.Slot262.Config;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using Monosyne.Ext.Collection;
using Monosyne.Ext.Utils;
using ReelsEngine.Components;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot262.StickyIcons.RandomReels
{
    internal class Slot262RandomReelsProvider : ISlot262RandomReelsProvider
    {
        private readonly ISlotSwitchEngineConfig _switcherConfig;
        protected readonly ISlot262RandomReelsConfig _randomReelsConfig;
        private readonly IMultiReelEngine _multiReelEngine;

        protected readonly Lazy<IReadOnlyList<ReelEngine>> _regularReelEngines;
        private readonly Lazy<IReadOnlyList<ReelEngine>> _respinReelEngines;

        public Slot262RandomReelsProvider(
            ISlotSwitchEngineConfig switcherConfig,
            ISlot262RandomReelsConfig randomReelsConfig,
            IMultiReelEngine multiReelEngine)
        {
            _switcherConfig = switcherConfig;
            _randomReelsConfig = randomReelsConfig;
            _multiReelEngine = multiReelEngine;

            // Each lambda runs once, on the first Value access, so the multi-engine must hold its
            // engines by then; later changes to the mode indexes are not picked up.
            _regularReelEngines = new Lazy<IReadOnlyList<ReelEngine>>(() => GetReelEngines(_switcherConfig.RegularSlotMode));
            _respinReelEngines = new Lazy<IReadOnlyList<ReelEngine>>(() => GetReelEngines(_switcherConfig.RespinSlotMode));
        }

        public virtual void SetRandomBaseReels()
        {
            // Only the first regular engine is filled, covering every reel and line of its reel
            // config; a cell with no stopped entity is skipped.
            var firstReelEngine = _regularReelEngines.Value.First();

            var drawableIndicesIndex = firstReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);

            var reelCount = firstReelEngine.ReelConfig.ReelCount;
            var lineCount = firstReelEngine.ReelConfig.LineCount;

            for (int reelIndex = 0; reelIndex < reelCount; reelIndex++)
            {
                for (int lineIndex = 0; lineIndex < lineCount; lineIndex++)
                {
                    var entity = firstReelEngine.GetStopedEntity(reelIndex, lineIndex);
                    entity?.Set(drawableIndicesIndex, _randomReelsConfig.RegularIconsIds.RandomElement());
                }
            }
        }

        public void SetInitialRespinReels()
        {
            var firstReelEngine = _respinReelEngines.Value.First();
            // The component index is looked up once on the first respin engine and reused for
            // every respin engine in the loop.
            var drawableIndicesIndex = firstReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);

            for (int i = 0; i < _respinReelEngines.Value.Count; i++)
            {
                var total = _respinReelEngines.Value[i].ReelConfig.ReelCount;

                for (int j = 0; j < total; j++)
                {
                    var entity = _respinReelEngines.Value[i].GetStopedEntity(j, 0);
                    entity?.Set(drawableIndicesIndex, _randomReelsConfig.RespinIconsIds.RandomElement());
                }
            }
        }

        public int GetRandomIcon(int engineIndex)
        {
            // Any engine index outside the regular mode's list, including an unknown one, falls
            // back to the respin icon list.
            var iconIds = _switcherConfig.GetModeEngineIndexes(_switcherConfig.RegularSlotMode).Contains(engineIndex)
                ? _randomReelsConfig.RegularIconsIds
                : _randomReelsConfig.RespinIconsIds;

            return iconIds.RandomElement();
        }

        private IReadOnlyList<ReelEngine> GetReelEngines(int modeId)
        {
            return _switcherConfig.GetModeEngineIndexes(modeId).Select(i => _multiReelEngine.ReelEngines[i]).ToList();
        }
    }
}
