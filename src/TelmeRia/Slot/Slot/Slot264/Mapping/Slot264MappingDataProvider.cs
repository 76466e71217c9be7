/*
 * Builds one mapping record per reel engine. Each record pairs the engine and its index with the
 * view-reel mapping for that index and the sticky and fly holder nodes found in the slot scene by
 * index-based ids. It also holds respin start and pair indexes taken from config. The full list is
 * built lazily on first access. The respin list picks records from that full list by the engine
 * indexes of the switcher's respin mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotCommon.Slot264;
using TelmeRia.Slot.Scene;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot264.Mapping
{
    internal class Slot264MappingDataProvider : ISlot264MappingDataProvider
    {
        private readonly Slot264Config _slotConfig;
        private readonly IMultiReelEngine _multiReelEngine;
        private readonly IMultiEngineReelMapping _reelMapping;
        private readonly IMultiEngineIconEnumerators _iconEnumerators;
        private readonly IMultiEngineSlotParams _slotParams;
        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly Lazy<IReadOnlyList<Slot264ReelEngineMapping>> _allReelEnginesMappings;
        private readonly Lazy<IReadOnlyList<Slot264ReelEngineMapping>> _reelEnginesMappings;
        public IReadOnlyList<Slot264ReelEngineMapping> AllReelEnginesMappings => _allReelEnginesMappings.Value;
        public IReadOnlyList<Slot264ReelEngineMapping> ReelEnginesMappings => _reelEnginesMappings.Value;


        private const string StickyHolderLookupName = "sticky_icons_holder_{0}";
        private const string FlyHolderLookupName = "fly_icons_holder_{0}";
        public Slot264MappingDataProvider(Slot264Config slotConfig,
            IMultiReelEngine multiReelEngine,
            IMultiEngineReelMapping reelMapping,
            IMultiEngineIconEnumerators iconEnumerators,
            IMultiEngineSlotParams slotParams,
            ISlotSceneProvider slotSceneProvider)
        {
            _slotConfig = slotConfig;
            _multiReelEngine = multiReelEngine;
            _reelMapping = reelMapping;
            _iconEnumerators = iconEnumerators;
            _slotParams = slotParams;
            _slotSceneProvider = slotSceneProvider;

            var respinEnginesIds = _slotConfig.Switcher.GetModeEngineIndexes(_slotConfig.Switcher.RespinSlotMode).ToList();
            _allReelEnginesMappings = new Lazy<IReadOnlyList<Slot264ReelEngineMapping>>(GetAllEngineMappings);
            // This list is picked from AllReelEnginesMappings, so reading it first also builds the
            // full list.
            _reelEnginesMappings = new Lazy<IReadOnlyList<Slot264ReelEngineMapping>>(() => GetEngineMappings(respinEnginesIds.ToList()));
        }

        private IReadOnlyList<Slot264ReelEngineMapping> GetAllEngineMappings()
        {
            // The index passed by Select is the engine's position in ReelEngines, and that
            // position is the engine index used for the scene and config lookups.
            return _multiReelEngine.ReelEngines.Select((value, index) => CreateReelEngineMapping(index, value)).ToList();
        }
        private IReadOnlyList<Slot264ReelEngineMapping> GetEngineMappings(IList<int> indexes)
        {
            return AllReelEnginesMappings.ToList().GetItemsByIndex(indexes).ToList();
        }
        private Slot264ReelEngineMapping CreateReelEngineMapping(int engineIndex, ReelEngine engine)
        {
            var mappings = _reelMapping.ReelMappings;

            // For engine 3 the lookups use "sticky_icons_holder_3" and "fly_icons_holder_3".
            var stickyHolder = _slotSceneProvider.SlotScene.FindById<AbstractNode>(string.Format(StickyHolderLookupName, engineIndex));
            var flyHolder = _slotSceneProvider.SlotScene.FindById<AbstractNode>(string.Format(FlyHolderLookupName, engineIndex));
            // The view reel indexes are the keys of this engine's IndexesMapping, in enumeration
            // order.
            var viewReelsMappedIndexes = mappings[engineIndex].IndexesMapping.Select(x => x.Key).ToList();

            // Engines that are not keys of RespinEnginesStartIndexes count as nested and get 0 for
            // both indexes. Other engines read both values from the respins config, so
            // ReelEnginePairIndexes must have an entry for them too.
            var isNestedEngine = !_slotConfig.Respins.RespinEnginesStartIndexes.Keys.Contains(engineIndex);
            var firstGlobalIconIndex = isNestedEngine ? 0 : _slotConfig.Respins.RespinEnginesStartIndexes[engineIndex];
            var pairMappingIndex = isNestedEngine ? 0 : _slotConfig.Respins.ReelEnginePairIndexes[engineIndex];

            // The getter closes over the mappings and engineIndex, so each call extracts this
            // engine's sub view reels from the full view reels passed in.
            return new Slot264ReelEngineMapping(engineIndex, pairMappingIndex, firstGlobalIconIndex, engine,
                viewReels => mappings[engineIndex].ExtractSubViewReels(viewReels), viewReelsMappedIndexes,
                stickyHolder, flyHolder);
        }
    }

    /// <summary>
    /// Per-engine record holding the engine, its indexes, its view-reel extraction and its scene
    /// holders, plus mutable lists of icons to stick and icons already stuck.
    /// </summary>
    internal class Slot264ReelEngineMapping
    {
        public int EngineIndex { get; }
        public int FirstGlobalIconIndex { get; }
        public int PairMappingIndex { get; }
        public ReelEngine ReelEngine { get; }
        public Func<List<List<int>>, List<List<int>>> SubViewReelsGetter { get; }

        public IList<int> ViewReelsMappedIndexes { get; }

        /// <summary>
        ///     Common icons sticky data
        /// </summary>
        public Monosyne.Scene.V3.AbstractNode StickyHolder { get; }
        /// <summary>
        /// Scene node found by "fly_icons_holder_" plus the engine index.
        /// </summary>
        public Monosyne.Scene.V3.AbstractNode FlyHolder { get; }
        
        /// <summary>
        /// Both icon lists start empty when the record is created and are never replaced, since the
        /// properties have no setter.
        /// </summary>
        public List<Slot264.StickyIcons.Slot264StickedIcon> IconsToStick { get; }
        public List<Slot264.StickyIcons.Slot264StickedIcon> StickedIcons { get; }

        public Slot264ReelEngineMapping(int index, int pairMappingIndex, int firstGlobalIconIndex, ReelEngine reelEngine,
            Func<List<List<int>>, List<List<int>>> subViewReelsGetter, IList<int> viewReelsMappedIndexes,
            AbstractNode stickyHolder, AbstractNode flyHolder)
        {
            PairMappingIndex = pairMappingIndex;
            EngineIndex = index;
            FirstGlobalIconIndex = firstGlobalIconIndex;
            ReelEngine = reelEngine;
            SubViewReelsGetter = subViewReelsGetter;
            ViewReelsMappedIndexes = viewReelsMappedIndexes;
            StickyHolder = stickyHolder;
            FlyHolder = flyHolder;

            IconsToStick = new List<Slot264.StickyIcons.Slot264StickedIcon>();
            StickedIcons = new List<Slot264.StickyIcons.Slot264StickedIcon>();
        }
    }
}
