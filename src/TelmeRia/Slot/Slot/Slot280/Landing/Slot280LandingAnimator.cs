/*
 * Landing animator that keeps the per-engine icon model and calculator factory given at
 * construction. Initialize passes the stored icon model to the base instead of the one it
 * receives. Calculator creation is left to the factory, so the injected factory decides between
 * the base calculator and Slot280LandingCalculator.
 */
using System.Collections.Generic;
using Monosyne.Components;
using ReelsEngine;
using TelmeRia.Core;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot280.Landing.Calculator;

namespace TelmeRia.Slot.Slot.Slot280.Landing
{
    internal class Slot280LandingAnimator : ParametricLandingAnimator
    {
        private readonly IIconModel _iconModel;
        private readonly ISlot280LandingCalculatorFactory _landingCalculatorFactory;

        public Slot280LandingAnimator(IIconModel iconModel, ISlot280LandingCalculatorFactory landingCalculatorFactory, ReelEngine reelEngine, int engineIndex,
            int gameSubTypeId, System.Func<List<List<int>>> viewReelsGetter, bool playLandingAfterStopPressed, int minIconsToWin, int[] maxIconsOnReel, params int[] iconsIds)
            : base(reelEngine, engineIndex, gameSubTypeId, viewReelsGetter, playLandingAfterStopPressed, minIconsToWin, maxIconsOnReel, iconsIds)
        {
            _iconModel = iconModel;
            _landingCalculatorFactory = landingCalculatorFactory;
        }

        public override void Initialize(GameComponent soundsScene, IIconModel iconModel)
        {
            // The iconModel argument is ignored; the per-engine model supplied through
            // GetParameters is the one used.
            base.Initialize(soundsScene, _iconModel);
        }

        protected override LandingCalculator CreateLandingCalculator(IList<int> maxLandingIconsOnReels, IList<int> iconsIds, int minIconsToWin)
        {
            return _landingCalculatorFactory.CreateLandingCalculator(maxLandingIconsOnReels, iconsIds, minIconsToWin);
        }
    }
}
