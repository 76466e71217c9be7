/*
 * Builds engine index lists for each play mode from the switcher config and maps each list to the
 * icon ids used to fill it. Free spin engines reuse the regular indexes. Each giant list holds
 * only the indexes its mode adds beyond the matching plain mode. Reel engine objects for the two
 * respin lists are resolved from the multi reel engine lazily, on first read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon.Slot252;
using Monosyne.Ext;


namespace TelmeRia.Slot.Slot.Slot252.DataProviders.Engine
{
    internal class Slot252EngineDataProvider : ISlot252EngineDataProvider
    {
        public IReadOnlyList<int> RegularEnginesIds { get; }
        public IReadOnlyList<int> FreeSpinEnginesIds { get; }
        public IReadOnlyList<int> FreeSpinGiantEnginesIds { get; }
        public IReadOnlyList<int> RespinEnginesIds { get; }
        public IReadOnlyList<int> RespinGiantEnginesIds { get; }
        public IReadOnlyList<ReelEngine> RespinReelEngines => _respinReelEngines.Value;
        public IReadOnlyList<ReelEngine> GiantRespinReelEngines => _giantRespinReelEngines.Value;
        public IReadOnlyDictionary<IReadOnlyList<int>, IList<int>> RandomIconsByEngine { get; }


        private readonly Slot252Config _slotConfig;
        private readonly IMultiReelEngine _multiReelEngine;
        /// <summary>
        /// Lazy defers the lookup, so the multi reel engine's engines are only read when
        /// RespinReelEngines or GiantRespinReelEngines is first accessed.
        /// </summary>
        private readonly Lazy<IReadOnlyList<ReelEngine>> _respinReelEngines;
        private readonly Lazy<IReadOnlyList<ReelEngine>> _giantRespinReelEngines;

        public Slot252EngineDataProvider(Slot252Config slotConfig, IMultiReelEngine multiReelEngine)
        {
            _slotConfig = slotConfig;
            _multiReelEngine = multiReelEngine;
            RegularEnginesIds = _slotConfig.Switcher.GetModeEngineIndexes(_slotConfig.Switcher.RegularSlotMode).ToList();
            // This is a separate list with the same contents, so it is a distinct dictionary key
            // from RegularEnginesIds below.
            FreeSpinEnginesIds = new List<int>(RegularEnginesIds);
            // Example: if the regular mode has engines {0,1,2} and the free spin mode has
            // {0,1,2,3}, this list is {3}. Except also drops repeated indexes.
            FreeSpinGiantEnginesIds = _slotConfig.Switcher.GetModeEngineIndexes(_slotConfig.Switcher.FreeSpinSlotMode).Except(FreeSpinEnginesIds).ToList();
            RespinEnginesIds = _slotConfig.Switcher.GetModeEngineIndexes(_slotConfig.Switcher.RespinSlotMode).ToList();
            RespinGiantEnginesIds = _slotConfig.Switcher.GetModeEngineIndexes(_slotConfig.Switcher.RespinGiantReelSlotMode).Except(RespinEnginesIds).ToList();
            _respinReelEngines = new Lazy<IReadOnlyList<ReelEngine>>(() => GetReelEngines(RespinEnginesIds.ToList()));
            _giantRespinReelEngines = new Lazy<IReadOnlyList<ReelEngine>>(() => GetReelEngines(RespinGiantEnginesIds.ToList()));

            // The keys are list instances, and List<int> compares by reference. Lookups therefore
            // need these exact property objects, and adding the same instance twice would throw.
            RandomIconsByEngine = new Dictionary<IReadOnlyList<int>, IList<int>>
            {
                {RegularEnginesIds, slotConfig.Regular.RegularIconsIds},
                {FreeSpinEnginesIds, slotConfig.Regular.RegularIconsIds},
                {FreeSpinGiantEnginesIds, slotConfig.Regular.GiantFreeSpinsIconIds.ToList()},
                {RespinEnginesIds, new List<int> {slotConfig.Respins.EmptyIconId}},
                {RespinGiantEnginesIds, new List<int> {slotConfig.Respins.GiantEmptyIconId}}
            };
        }

        IReadOnlyList<ReelEngine> GetReelEngines(IList<int> indexes)
        {
            // Picks the engines whose positions in ReelEngines are given by indexes.
            return _multiReelEngine.ReelEngines.GetItemsByIndex(indexes).ToList();
        }
    }
}
