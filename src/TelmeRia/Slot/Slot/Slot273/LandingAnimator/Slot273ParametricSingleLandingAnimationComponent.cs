/*
 * Single-landing variant of the parametric landing component for this slot. It creates
 * Slot273ParametricLandingAnimator directly and gives it a view-reels getter trimmed to the active
 * reel engine. The minimum icon count and per-reel maximums are kept in fields because they are
 * passed to the base constructor and CreateLandingAnimator needs them again.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Shared.Slot.MultiEngine;
using Monosyne.Components;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot273.LandingAnimator
{
    internal class Slot273ParametricSingleLandingAnimationComponent : ParametricSingleLandingAnimationComponent<Slot273ParametricLandingAnimator>
    {
        private readonly IMultiReelEngine _multiReelEngine;
        private readonly int _minIconsToWin;
        private readonly int[] _maxIconOnReel;

        public Slot273ParametricSingleLandingAnimationComponent(
            IMultiReelEngine multiReelEngine,
            bool playLandingAfterStopPressed,
            int minIconsToWin,
            int[] maxIconOnReel = null,
            params int[] iconsIds) : base(playLandingAfterStopPressed, minIconsToWin, maxIconOnReel,
            iconsIds)
        {
            _minIconsToWin = minIconsToWin;
            _maxIconOnReel = maxIconOnReel;
            _multiReelEngine = multiReelEngine;
        }
        
        /// <summary>
        /// Builds the animator with the stored minimum and maximum settings, then calls Initialize
        /// with the sounds scene and icon model before returning it.
        /// </summary>
        protected override BaseLandingAnimator CreateLandingAnimator(ReelEngine reelEngine, int engineIndex, int gameSubTypeId,
            System.Func<List<List<int>>> viewReelsGetter, GameComponent soundsScene, IIconModel iconModel,
            bool playLandingAfterStopPressed, int[] iconsIds)
        {
            Slot273ParametricLandingAnimator animator = new Slot273ParametricLandingAnimator(reelEngine, engineIndex, gameSubTypeId,
                CustomizeViewReelsGetter(viewReelsGetter), playLandingAfterStopPressed, _minIconsToWin, _maxIconOnReel,
                iconsIds);
            animator.Initialize(soundsScene, iconModel);

            return animator;
        }
        
        /// <summary>
        /// Each call reads the view reels, finds the first active engine, and keeps its first
        /// ReelCount lists, each cut to LineCount ids. For example, a 5x4 view with an active
        /// 5-reel, 3-line engine yields 5 lists of 3. First throws if no engine is active.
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
