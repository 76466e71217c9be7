/*
 * Holds the settings shared by the random feature panel, detector and substitutor: panel size,
 * per-spin turnover, trigger limit, holder pool size, animation durations and the icon mappings.
 * Features is taken from the mappings in their order, one entry per mapping.
 */
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Components.RandomFeature
{
    internal class RandomFeatureConfig<TFeatureItem> where TFeatureItem : IRandomFeatureItem
    {
        public int ItemsCount { get; }
        public int EverySpinTurnoverCount { get; }
        public int MaxFeatureTriggerCount { get; }
        public int HolderPoolSize { get; }
        public int SingleMoveDuration { get; }
        public int FallDuration { get; }
        public IList<TFeatureItem> Features { get; protected set; }

        public IReadOnlyList<RandomFeatureIconMapping<TFeatureItem>> FeatureIconMappings { get; }

        /// <summary>
        /// Parameters are not in property order: holderPoolSize comes after the two durations.
        /// </summary>
        public RandomFeatureConfig(int itemsCount, int spinTurnoverCount, int maxFeatureTriggerCount, int singleMoveDuration, int fallDuration,
            int holderPoolSize, IEnumerable<RandomFeatureIconMapping<TFeatureItem>> mappings)
        {
            ItemsCount = itemsCount;
            EverySpinTurnoverCount = spinTurnoverCount;
            MaxFeatureTriggerCount = maxFeatureTriggerCount;
            SingleMoveDuration = singleMoveDuration;
            FallDuration = fallDuration;
            HolderPoolSize = holderPoolSize;
            // The mappings are read once into a list, and Features is built from that list so the
            // two stay aligned.
            FeatureIconMappings = mappings.ToList();
            Features = FeatureIconMappings.Select(i => i.Feature).ToList();
        }
    }
}
