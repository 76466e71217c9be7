/*
 * Builds the icon scene mappings from the slot configurations, turning each icon model entry into
 * a record of its scene file, super symbols, additional icons and engine indexes. Entries marked
 * IsIconsUnique become one mapping per engine. The other entries are pooled across all
 * configurations and grouped by file name, so engines sharing a file share one mapping. Super
 * symbols come from the configurator's per-engine Params.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Slot.Slot280.SlotConfiguration;
using TelmeRia.Slot.Slot.Slot280.SlotConfiguration.Configurations;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot280.IconModel
{
    internal class Slot280IconConfigurationParser
    {
        private readonly Slot280SlotConfigurator _slotConfigurator;

        public Slot280IconConfigurationParser(Slot280SlotConfigurator slotConfigurator)
        {
            _slotConfigurator = slotConfigurator;
        }

        public IReadOnlyList<Slot280IconModelEngineMapping> GetIconMapping()
        {
            var res = new List<Slot280IconModelEngineMapping>();
            foreach (var config in _slotConfigurator.SlotConfigurations)
            {
                // Entry i of IconModelsConfig belongs to engine EngineIndexes[i], so the two lists
                // are read in parallel by position.
                var mappings = config.IconModelsConfig
                    .Select((v, i) => (i, v, config))
                    .Where(x => x.v.IsIconsUnique)
                    .Select(x => (EngineIndex: x.config.EngineIndexes[x.i], x.v.IconsFileName, SuperSymbols: GetSuperSymbols(x.config.EngineIndexes[x.i]), x.config.IconModelsConfig[x.i].AdditionalIcons))
                    .ToList().Select(x => new Slot280IconModelEngineMapping(x.IconsFileName, x.SuperSymbols, x.AdditionalIcons, new List<int> {x.EngineIndex}))
                    .ToList();

                res.AddRange(mappings);
            }
            // Starts as an empty list; the Select over empty input only gives the tuple elements
            // the names used by the grouping below.
            var sharedEntries = new List<(int EngineIndex, string IconsFileName, IList<Symbol> SuperSymbols, IList<Slot280AdditionalIcons> AdditionalIcons)>()
                .Select(x => (EngineIndex: x.Item1, IconsFileName: x.Item2, SuperSymbols: x.Item3, AdditionalIcons: x.Item4))
                .ToList();

            foreach (var config in _slotConfigurator.SlotConfigurations)
            {
                var mappings = config.IconModelsConfig
                    .Select((v, i) => (i, v, config))
                    .Where(x => !x.v.IsIconsUnique)
                    .Select(x => (EngineIndex: x.config.EngineIndexes[x.i], x.v.IconsFileName, SuperSymbols: GetSuperSymbols(x.config.EngineIndexes[x.i]), x.config.IconModelsConfig[x.i].AdditionalIcons))
                    .ToList();

                sharedEntries.AddRange(mappings);
            }
            
            var symbolComparer = new Slot280SymbolEqualityComparer();
            var iconComparer = new Slot280AdditionalIconsComparer();
            // For example, if engines 2 and 4 both list the same shared file, they form one
            // mapping with EngineIndexes [2, 4] in configuration order. That mapping gets the
            // union of their super symbols and additional icons, with duplicates dropped by the
            // two comparers.
            foreach (var file in sharedEntries.GroupBy(x => x.IconsFileName))
            {
                var engineIndexes = file.Select(x => x.EngineIndex).ToList();
                var supperIcons = file.SelectMany(x => x.SuperSymbols).Distinct(symbolComparer).ToList();
                var additionalIcons = file.SelectMany(x => x.AdditionalIcons).Distinct(iconComparer).ToList();

                res.Add(new Slot280IconModelEngineMapping(file.Key, supperIcons, additionalIcons, engineIndexes));
            }
            return res;
        }

        /// <summary>
        /// Params is indexed by the global engine index, not by the position within a
        /// configuration.
        /// </summary>
        private IList<Symbol> GetSuperSymbols(int engineIndex) => _slotConfigurator.Params[engineIndex].SuperSymbols;
    }
}
