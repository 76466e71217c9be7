/*
 * Builds parametric landing animators for the listed engines and changes only the view-reels
 * getter they receive. Each animator's getter trims the spin response's view reels to the
 * dimensions of whichever reel engine is active when the getter is called. A grid larger than the
 * active engine's layout is therefore cut down before landing is evaluated.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Shared.Slot.MultiEngine;
using Monosyne.Components;
using Monosyne.Events;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot273.LandingAnimator
{
    internal class Slot273ParametricLandingAnimationComponent : ParametricLandingAnimationComponent<Slot273ParametricLandingAnimator>
    {
        private readonly IMultiReelEngine _multiReelEngine;

        public Slot273ParametricLandingAnimationComponent(
            IMultiReelEngine multiReelEngine,
            IList<int> enginesIndexes,
            bool playLandingAfterStopPressed,
            int minIconsToWin,
            int[] maxIconOnReel = null,
            params int[] iconsIds) : base(enginesIndexes, playLandingAfterStopPressed, minIconsToWin, maxIconOnReel,
            iconsIds)
        {
            _multiReelEngine = multiReelEngine;
        }

        protected override object[] GetParameters(ReelEngine reelEngine, int engineIndex, int gameSubTypeId,
            System.Func<List<List<int>>> viewReelsGetter, GameComponent soundsScene, IIconModel iconModel,
            bool playLandingAfterStopPressed, int[] iconsIds)
        {
            // Only the getter is replaced; all other arguments pass through unchanged.
            return base.GetParameters(reelEngine, engineIndex, gameSubTypeId, CustomizeViewReelsGetter(viewReelsGetter),
                soundsScene, iconModel,
                playLandingAfterStopPressed, iconsIds);
        }

        /// <summary>
        /// Wraps the getter rather than calling it, so trimming happens each time the animator
        /// reads the reels. For example, with a 6x4 view and an active engine of 5 reels and 3
        /// lines, the result is 5 lists of 3 ids; shorter lists are not padded. First throws if no
        /// engine is active.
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
