/*
 * Scans the visible reels of a spin response for icons that start a random feature. Each cell
 * whose icon is a key in some mapping's transitions yields one trigger record holding the feature,
 * the reel index and the row index, so a feature shown on three cells gives three records.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Components.RandomFeature
{
    internal class RandomFeatureDetector<TFeatureItem> : IRandomFeatureDetector<TFeatureItem> where TFeatureItem : IRandomFeatureItem
    {
        private readonly IReadOnlyList<RandomFeatureIconMapping<TFeatureItem>> _featureIconMappings;

        public RandomFeatureDetector(IReadOnlyList<RandomFeatureIconMapping<TFeatureItem>> mappings)
        {
            _featureIconMappings = mappings;
        }

        public IList<RandomFeatureTriggerInfo<TFeatureItem>> DetectFeatures(SpinResponse response)
        {
            List<RandomFeatureTriggerInfo<TFeatureItem>> featurePositions = new List<RandomFeatureTriggerInfo<TFeatureItem>>();
            List<List<int>> reels = response.ViewReels;

            // Records are produced reel by reel and, within a reel, in row index order; Run plays
            // them in this order.
            for (int r = 0; r < reels.Count; r++)
            {
                for (int l = 0; l < reels[r].Count; l++)
                {
                    // Only the first mapping listing the icon is used; later mappings with the
                    // same icon are never reached.
                    RandomFeatureIconMapping<TFeatureItem> featureIconMapping =
                        _featureIconMappings.FirstOrDefault(i => i.IconTriggerTransitions.ContainsKey(reels[r][l]));

                    if (featureIconMapping != null)
                    {
                        featurePositions.Add(new RandomFeatureTriggerInfo<TFeatureItem>(featureIconMapping.Feature, r, l));
                    }
                }
            }

            return featurePositions;
        }
    }
}
