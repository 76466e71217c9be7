/*
 * Gives every mode configuration a consecutive block of engine indexes, in the order the provider
 * lists them. It flattens their params, reel mappings and icon enumerators into single lists in
 * that same order, so list position equals engine index. The lookup methods then map a game mode
 * or slot type back to those indexes and to the matching engines of the multi reel engine.
 */
namespace TelmeRia.Slot.Slot.Slot280.SlotConfiguration
{
    using System.Collections.Generic;
    using System.Linq;
    using TelmeRia.Core;
    using TelmeRia.Shared.Slot.MultiEngine;
    using TelmeRia.Slot.MultiEngine;
    using TelmeRia.Slot.Slot.Slot280.SlotConfiguration.Configurations;
    using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
    using TelmeRia.Slot.SlotCommon;
    using JetBrains.Annotations;
    using Monosyne.Ext;
    using global::ReelsEngine;
    using global::Slots.Common.Utils;

    [UsedImplicitly]
    internal class Slot280SlotConfigurator
    {
        private readonly List<ISlot280SlotConfiguration> _slotConfigurations = new List<ISlot280SlotConfiguration>();

        private readonly IMultiReelEngine _multiReelEngine;
        public IReadOnlyList<ISlot280SlotConfiguration> SlotConfigurations => _slotConfigurations;

        public IReadOnlyList<IGraphicsSlotParams> Params => _slotConfigurations.SelectMany(x => x.Params).ToList();

        public IReadOnlyList<MultiEngineReelMapping> ReelMappings => _slotConfigurations.SelectMany(x => x.ReelMappings).ToList();

        public IReadOnlyList<IIconEnumerator> IconEnumerators => _slotConfigurations.SelectMany(x => x.IconEnumerators).ToList();

        public Slot280SlotConfigurator(
            IMultiReelEngine multiReelEngine,
            Slot280SlotConfigurationProvider slotConfigurationProvider)
        {
            _multiReelEngine = multiReelEngine;

            slotConfigurationProvider.Configurations.ForEach(x => AddConfiguration(x));
        }

        private void AddConfiguration(ISlot280SlotConfiguration configuration)
        {
            // The block starts right after the previous block's last index: a first configuration
            // with three params gets 0, 1, 2, and a next one with three gets 3, 4, 5. Last()
            // throws if the previous configuration had no params.
            int startIndex = _slotConfigurations.Count > 0 ?
                _slotConfigurations.Last().EngineIndexes.Last() + 1 : 0;
            int length = configuration.Params.Count;
            var indexList = Enumerable.Range(startIndex, length).ToList();
            var slotConfiguration = new Slot280SlotConfiguration(indexList, configuration);
            _slotConfigurations.Add(slotConfiguration);
        }

        public IList<int> GetEngineIndexesByMode(Slot280GameMode mode)
        {
            // First throws when no configuration has this mode. If two configurations share a
            // mode, only the earlier one's indexes are returned.
            return _slotConfigurations.First(x => x.Mode == mode).EngineIndexes.ToList();
        }

        public IList<ReelEngine> GetEnginesByMode(Slot280GameMode mode)
        {
            var engineIndexes = GetEngineIndexesByMode(mode);
            return _multiReelEngine.ReelEngines.GetItemsByIndex(engineIndexes);
        }

        public IList<int> GetEngineIndexesByType(Slot280SlotType type)
        {
            var indexList = new List<int>();
            foreach (var configuration in _slotConfigurations)
            {
                for (int i = 0; i < configuration.EngineIndexes.Count; i++)
                {
                    // IconsConfig is read at the same position as EngineIndexes, so it must have
                    // at least as many entries as the configuration has params.
                    if (configuration.IconsConfig[i].SlotType == type)
                    {
                        indexList.Add(configuration.EngineIndexes[i]);
                    }
                }
            }

            return indexList;
        }

        public IList<ReelEngine> GetEnginesByType(Slot280SlotType type)
        {
            var engineIndexes = GetEngineIndexesByType(type);
            return _multiReelEngine.ReelEngines.GetItemsByIndex(engineIndexes);
        }

        public IList<int> GetEngineIndexesByTypes(IList<Slot280SlotType> types)
        {
            // Results are concatenated in the order of types, so a type listed twice yields its
            // indexes twice.
            return types.SelectMany(x => GetEngineIndexesByType(x)).ToList();
        }

        public IList<ReelEngine> GetEnginesByTypes(IList<Slot280SlotType> types)
        {
            return types.SelectMany(x => GetEnginesByType(x)).ToList();
        }
    }
}
