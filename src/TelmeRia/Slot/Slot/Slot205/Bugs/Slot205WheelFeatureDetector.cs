/*
 * Finds which reels triggered a wheel feature on a spin and describes each trigger. For each of
 * five reels it takes the first won message from that reel's prize data and maps its value to a
 * configured feature. It then pairs that feature with an index describing where the wilds sit on
 * the reel.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.RandomFeature;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot205.Bugs
{
    class Slot205WheelFeatureDetector : IRandomFeatureDetector<IMultiWheelFeatureItem>
    {
        private readonly RandomFeatureConfig<IMultiWheelFeatureItem> _featureConfig;

        public Slot205WheelFeatureDetector(RandomFeatureConfig<IMultiWheelFeatureItem> featureConfig)
        {
            _featureConfig = featureConfig;
        }

        public IList<RandomFeatureTriggerInfo<IMultiWheelFeatureItem>> DetectFeatures(SpinResponse response)
        {
            var result = new List<RandomFeatureTriggerInfo<IMultiWheelFeatureItem>>();
            var features = response.GetMultiWheelFeature();
            for (var i = 0; i < 5; i++)
            {
                // Messages from all prize entries of the reel are searched in order, so at most
                // one trigger is reported per reel.
                var feature = features[i].SelectMany(x => x.WheelFeatureMessages).FirstOrDefault(p => p.Won);
                
                if (feature != null)
                {
                    var wilds = DetectWilds(response.ViewReels[i]);
                    // First throws if no configured feature has this value.
                    var item = _featureConfig.Features.First(f => f.FeatureValue == feature.Value);
                    result.Add(new RandomFeatureTriggerInfo<IMultiWheelFeatureItem>(item, i, wilds));
                }
            }
            
            return result;
        }

        private int DetectWilds(IList<int> icons)
        {
            var wilds = icons.Select(x => Slot205Constants.WildIconIds.Contains(x)).ToArray();
            return GetWildSetIndex(wilds);
        }

        /// <summary>
        /// Example: wild flags [false, true, true] give start 1 and count 2. An IconsPack entry
        /// with Start 1 and Count 2 yields its Index; without one, 1 is returned. Count includes
        /// all wilds, not only adjacent ones, and with no wilds both start and count are 0.
        /// </summary>
        private int GetWildSetIndex(bool[] wilds)
        {
            var start = 0;

            for (var i = 0; i < wilds.Length; i++)
            {
                if (wilds[i])
                {
                    start = i;
                    break;
                }
            }

            var count = wilds.Count(x => x);
            var icon = Slot205Constants.IconsPack.FirstOrDefault(x => x.Start == start && x.Count == count);
            return icon == null ? start : icon.Index;
        }
    }
}
