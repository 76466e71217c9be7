/*
 * Gets the symbol grid for a spin response, either the full server grid or the part of it that
 * belongs to one reel engine, using the multi-engine reel mappings.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Slot.Slot.Slot280.Config.Regular;
using TelmeRia.Slot.Slot.Slot280.SlotConfiguration;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes.ModeHolders;
using JetBrains.Annotations;

namespace TelmeRia.Slot.Slot.Slot280.ReSpins {
    [UsedImplicitly]
    internal class Slot280ViewReelsExtractor {
        private readonly ISlot280RegularConfig _regularConfig;
        private readonly Slot280BaseGameModeHolder _baseGameModeHolder;
        private readonly IMultiEngineReelMapping _reelMapping;
        private readonly Slot280SlotConfigurator _slotConfigurator;

        public Slot280ViewReelsExtractor(
            ISlot280RegularConfig regularConfig,
            Slot280BaseGameModeHolder baseGameModeHolder,
            IMultiEngineReelMapping reelMapping,
            Slot280SlotConfigurator slotConfigurator) {
            _regularConfig = regularConfig;
            _baseGameModeHolder = baseGameModeHolder;
            _reelMapping = reelMapping;
            _slotConfigurator = slotConfigurator;
        }

        public List<List<int>> ExtractViewReels(SpinResponse response) {
            var viewReels = response.ViewReels;

            // A grid with exactly the regular config's reel count is returned as the response's
            // own list, not a copy, so changes to it change the response.
            if (viewReels.Count == _regularConfig.ReelCount) {
                return viewReels;
            }

            // Otherwise the engine comes from the mode and the winning game zone: if the mode maps
            // to engines [2, 3] and the zone index is 1, engine 3's mapping extracts its sub grid
            // from the full grid.
            var mode = _baseGameModeHolder.GetModeFromServerResponse(response);
            var winZone = response.GetGameZoneWinIndexFeature().Index;
            var engineIndex = _slotConfigurator.GetEngineIndexesByMode(mode)[winZone];
            return _reelMapping.ReelMappings[engineIndex].ExtractSubViewReels(viewReels);
        }

        /// <summary>
        /// Skips the mode and zone lookup and always extracts through the given engine's mapping,
        /// even when the grid is already regular size.
        /// </summary>
        public List<List<int>> ExtractViewReelsForEngine(SpinResponse response, int engineIndex) {
            var viewReels = response.ViewReels;
            return _reelMapping.ReelMappings[engineIndex].ExtractSubViewReels(viewReels);
        }
    }
}
