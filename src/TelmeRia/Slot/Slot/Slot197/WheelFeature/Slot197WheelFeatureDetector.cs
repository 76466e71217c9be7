/*
 * Turns a spin response into wheel feature triggers: for each of reels 0 to 4 whose wheel prize
 * was won, it maps the prize to a feature type and takes the first configured feature of that
 * type.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.RandomFeature;

namespace TelmeRia.Slot.Slot.Slot197.WheelFeature
{
	internal class Slot197WheelFeatureDetector : IRandomFeatureDetector<IWheelFeatureItem>
	{
		private readonly RandomFeatureConfig<IWheelFeatureItem> _featureConfig;
		private readonly IPrizeStateHelper _stateHelper;

		public Slot197WheelFeatureDetector(RandomFeatureConfig<IWheelFeatureItem> featureConfig, IPrizeStateHelper stateHelper)
		{
			_featureConfig = featureConfig;
			_stateHelper = stateHelper;
		}

		public IList<RandomFeatureTriggerInfo<IWheelFeatureItem>> DetectFeatures(SpinResponse response)
		{
			var triggersList =	new List<RandomFeatureTriggerInfo<IWheelFeatureItem>>();
			var wheelFeature = response.GetWheelFeature();

			for (var reel = 0; reel < 5; reel++)
			{
				// Prizes are offset by one, so reel 0 reads prize 1; the trigger keeps the
				// zero-based reel, and the panel adds the one back.
				var prize = wheelFeature[reel + 1];
				if (prize.Won)
				{
					var featureType = _stateHelper.GetFeatureTypeForWheelPrize(prize);
					var feature = _featureConfig.Features.First(f => f.FeatureType == featureType);
					triggersList.Add(new RandomFeatureTriggerInfo<IWheelFeatureItem>(feature, reel));
				}
			}

			return triggersList;
		}
	}
}
