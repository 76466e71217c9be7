/*
 * Rebuilds the spinning-reel icon sets for the current feature bet and pushes them to every icon
 * enumerator of the multi-engine setup.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using ReelsEngine;
using TelmeRia.Slot.Components.FeatureBet;
using TelmeRia.Slot.Slot.Slot273.FeatureBet;

namespace TelmeRia.Slot.Slot.Slot273.Icons
{
    internal class Slot273FakeReelsController
    {
        private readonly IMultiEngineIconEnumerators _iconEnumerators;
        private readonly FeatureBetFeatureManager _betManager;
        private readonly Slot273IconsCalculator _iconsCalculator;

        public Slot273FakeReelsController(IMultiEngineIconEnumerators iconEnumerators, FeatureBetFeatureManager betManager, Slot273IconsCalculator iconsCalculator)
        {
            _iconEnumerators = iconEnumerators;
            _betManager = betManager;
            _iconsCalculator = iconsCalculator;
        }
        
        /// <summary>
        /// Reads the feature bet id at call time and computes the reels once with
        /// Slot273IconsCalculator. It then hands that one result to each enumerator in turn, so all
        /// engines receive the same set. The controller keeps no state of its own, so it must be
        /// called again after the bet changes.
        /// </summary>
        public void UpdateFakeReels()
        {
            int featureBetId = _betManager.FeatureBetId;
            List<List<int>> reels = _iconsCalculator.CalculateSpinnedReels(featureBetId);
            foreach (IIconEnumerator iconEnumerator in _iconEnumerators.IconEnumerators)
            {
                iconEnumerator.SetSpinedReels(reels);
            }
        }
    }
}
