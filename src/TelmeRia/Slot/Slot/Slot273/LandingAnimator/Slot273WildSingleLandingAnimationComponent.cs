/*
 * Single-landing counterpart of the wild landing component. It gives each
 * Slot273WildLandingAnimator the feature bet manager and a view-reels getter trimmed to the active
 * engine's layout.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Slot.Components.FeatureBet;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Shared.Slot.MultiEngine;
using Monosyne.Components;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot273.LandingAnimator
{
    internal class Slot273WildSingleLandingAnimationComponent : BaseSingleLandingAnimationComponent<Slot273WildLandingAnimator>
    {
        private readonly IMultiReelEngine _multiReelEngine;
        private readonly FeatureBetFeatureManager _featureManager;

        public Slot273WildSingleLandingAnimationComponent(IMultiReelEngine multiReelEngine,
            FeatureBetFeatureManager featureManager, bool playLandingAfterStopPressed,
            params int[] iconsIds) : base(playLandingAfterStopPressed, iconsIds)
        {
            _multiReelEngine = multiReelEngine;
            _featureManager = featureManager;
        }
        
        protected override object[] GetParameters(ReelEngine reelEngine, int engineIndex, int gameSubTypeId,
            System.Func<List<List<int>>> viewReelsGetter, GameComponent soundsScene, IIconModel iconModel,
            bool playLandingAfterStopPressed, int[] iconsIds)
        {
            // Builds the base parameters with the trimmed getter, then puts the feature manager in
            // front so the array lines up with the wild animator constructor, whose first
            // parameter is that manager.
            object[] parameters = base.GetParameters(reelEngine, engineIndex, gameSubTypeId,
                CustomizeViewReelsGetter(viewReelsGetter), soundsScene, iconModel,
                playLandingAfterStopPressed, iconsIds);
            return new object[] {_featureManager}.Concat(parameters).ToArray();
        }

        /// <summary>
        /// The trimmed getter runs on every read of the reels, so the active engine is looked up
        /// each time and may differ between spins. It keeps the first ReelCount lists, each cut to
        /// LineCount ids; for example, a 5x5 view on a 5-reel, 3-line engine gives 5 lists of 3.
        /// First throws if no engine is active.
        /// </summary>
        private System.Func<List<List<int>>> CustomizeViewReelsGetter(
            System.Func<List<List<int>>> viewReelsGetter)
        {
            return () =>
            {
                List<List<int>> viewReels = viewReelsGetter();
                ReelEngine activeEngine = _multiReelEngine.ReelEngines.First(e => e.Active);
                return viewReels.Select(l => l.Take(activeEngine.ReelConfig.LineCount).ToList())
                    .Take(activeEngine.ReelConfig.ReelCount).ToList();
            };
        }
    }
}
