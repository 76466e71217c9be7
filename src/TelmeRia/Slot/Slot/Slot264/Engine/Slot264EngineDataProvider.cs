/*
 * Exposes the reel engines used in respin mode. The engine indexes come from the config switcher's
 * respin mode and are read once, in the constructor. The matching engine objects are picked from
 * the multi-reel engine by those indexes on first access and then cached.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotCommon.Slot264;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot264.Engine
{
    internal class Slot264EngineDataProvider : ISlot264EngineDataProvider
    {
        private readonly Slot264Config _slotConfig;
        private readonly IMultiReelEngine _multiReelEngine;
        private readonly System.Lazy<IReadOnlyList<ReelEngine>> _respinReelEngines;
        public IReadOnlyList<int> RespinEnginesIds { get; }
        public IReadOnlyList<ReelEngine> RespinReelEngines => _respinReelEngines.Value;


        public Slot264EngineDataProvider(Slot264Config slotConfig, IMultiReelEngine multiReelEngine)
        {
            _slotConfig = slotConfig;
            _multiReelEngine = multiReelEngine;

            RespinEnginesIds = _slotConfig.Switcher.GetModeEngineIndexes(_slotConfig.Switcher.RespinSlotMode).ToList();
            // Because the list is lazy, the multi-reel engine's list is not read at construction
            // but on the first read of RespinReelEngines, and the result is kept after that.
            _respinReelEngines = new System.Lazy<IReadOnlyList<ReelEngine>>(() => GetReelEngines(RespinEnginesIds.ToList()));
        }

        private IReadOnlyList<ReelEngine> GetReelEngines(IList<int> indexes)
        {
            return _multiReelEngine.ReelEngines.ToList().GetItemsByIndex(indexes).ToList();
        }
    }
}
