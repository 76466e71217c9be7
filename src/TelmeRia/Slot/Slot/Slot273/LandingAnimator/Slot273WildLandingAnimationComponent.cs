/*
 * Creates one wild landing animator per listed engine and passes each one the feature bet manager,
 * so the animator can check whether a feature bet is active. Initialize builds the animators.
 * GetParameters swaps in a view-reels getter trimmed to the active engine's reel and line counts
 * and puts the feature manager at the front of the base parameters.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.FeatureBet;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Shared.Slot.MultiEngine;
using Monosyne.Components;
using Monosyne.Events;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot273.LandingAnimator
{
    internal class Slot273WildLandingAnimationComponent : BaseLandingAnimationComponent<Slot273WildLandingAnimator>
    {
        private readonly FeatureBetFeatureManager _featureManager;
        private readonly IMultiReelEngine _multiReelEngine;

        public Slot273WildLandingAnimationComponent(FeatureBetFeatureManager featureManager,
            IMultiReelEngine multiReelEngine, IList<int> enginesIndexes, bool playLandingAfterStopPressed,
            params int[] iconsIds) : base(
            enginesIndexes, playLandingAfterStopPressed, iconsIds)
        {
            _featureManager = featureManager;
            _multiReelEngine = multiReelEngine;
        }

        public override void Initialize()
        {
            // Each animator reads view reels from the Stop state's current response when the
            // getter runs, not when Initialize runs, so it sees the latest spin's result.
            foreach (int engineIndex in _enginesIndexes)
            {
                _landingAnimators.Add(CreateLandingAnimator(_multiReelEngine.ReelEngines[engineIndex], engineIndex,
                    MachineEnvironment.GameInfo.gameSubTypeId,
                    () => GameStateMachine.Stop.CurrentResponse.ViewReels,
                    MachineEnvironment.SoundsScene, MachineEnvironment.IconModel, _playLandingAfterStopPressed,
                    _iconsIds));
            }
        }

        protected override object[] GetParameters(ReelEngine reelEngine, int engineIndex, int gameSubTypeId,
            System.Func<List<List<int>>> viewReelsGetter, GameComponent soundsScene, IIconModel iconModel,
            bool playLandingAfterStopPressed, int[] iconsIds)
        {
            // Base parameters are built with the trimmed getter; the original getter is only
            // called from inside it.
            object[] parameters = base.GetParameters(reelEngine, engineIndex, gameSubTypeId,
                CustomizeViewReelsGetter(viewReelsGetter), soundsScene, iconModel,
                playLandingAfterStopPressed, iconsIds);
            // The feature manager goes first, matching the first parameter of the
            // Slot273WildLandingAnimator constructor; the rest keep their base order.
            return new object[] {_featureManager}.Concat(parameters).ToArray();
        }

        /// <summary>
        /// Trims on every call to the first active engine's size: it keeps ReelCount lists, each
        /// cut to LineCount ids, and does not pad short ones. For example, 6 lists of 4 with a
        /// 5-reel, 3-line active engine become 5 lists of 3. First throws if no engine is active.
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
