/*
 * Landing animation for this slot, whose engines are laid out along diagonals of the grid. The
 * component passes the generic parametric base an argument array that adds the regular config and
 * the spin-response provider. The animator uses these two ways: it rebuilds the view reels from
 * the server's reels before landing conditions are computed, and it decides landing per diagonal
 * strip rather than per engine.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot272.Config.Regular;
using Monosyne.Components;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot272.Landing
{
    // ReSharper disable once InconsistentNaming
    internal class Slot272LandingAnimationComponent<TLandingAnimator> :
        ParametricLandingAnimationComponent<TLandingAnimator>
    where TLandingAnimator: BaseLandingAnimator
    {
        private readonly ISlot272RegularConfig _regularConfig;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot272LandingAnimationComponent(
            IList<int> enginesIndexes, 
            bool playLandingAfterStopPressed, 
            int minIconsToWin,
            int[] maxIconOnReel,
            int[] iconsIds,
            ISlot272RegularConfig regularConfig, 
            IResponseProvider<SpinResponse> responseProvider) 
            : base(enginesIndexes, playLandingAfterStopPressed, minIconsToWin, maxIconOnReel, iconsIds)
        {
            _regularConfig = regularConfig;
            _responseProvider = responseProvider;
        }

        protected override object[] GetParameters(
            ReelEngine reelEngine, 
            int engineIndex, 
            int gameSubTypeId,
            Func<List<List<int>>> viewReelsGetter, 
            GameComponent soundsScene,
            IIconModel iconModel,
            bool playLandingAfterStopPressed,
            int[] iconsIds)
        {
            // Element order matches the Slot272LandingAnimator constructor's parameters one to
            // one. Reordering or adding a parameter on either side breaks the pairing.
            return new object[]
            {
                reelEngine, engineIndex, gameSubTypeId, viewReelsGetter,
                _regularConfig, _responseProvider,
                playLandingAfterStopPressed, _minIconsToWin, _maxIconOnReel, iconsIds
            };
        }
    }

    // ReSharper disable once InconsistentNaming
    internal class Slot272LandingAnimator : ParametricLandingAnimator
    {
        private readonly ISlot272RegularConfig _regularConfig;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot272LandingAnimator(
            ReelEngine reelEngine, 
            int engineIndex,
            int gameSubTypeId,
            Func<List<List<int>>> viewReelsGetter, 
            ISlot272RegularConfig regularConfig,
            IResponseProvider<SpinResponse> responseProvider,
            bool playLandingAfterStopPressed, 
            int minIconsToWin, 
            int[] maxIconsOnReel, 
            params int[] iconsIds)
        : base(reelEngine, engineIndex, gameSubTypeId, viewReelsGetter, playLandingAfterStopPressed, minIconsToWin, maxIconsOnReel, iconsIds)
        {
            _regularConfig = regularConfig;
            _responseProvider = responseProvider;
        }

        protected override void CalculateLandingConditions(List<List<int>> viewReels)
        {
            var serverReels = _responseProvider.Current.ViewReels;
            // Builds a diagonal strip grid starting at 0, so every cell holds a position. The loop
            // then replaces each position with the drawable index that GetIndex returns for it in
            // the server's view reels.
            var convertedViewReels = TelmeRia.Shared.Utils.GenerateMatrixDiagonalStrip(_regularConfig.ReelCount, _regularConfig.LineCount, 0);
            for (var k = 0; k < convertedViewReels.Count; k++)
            for (var r = 0; r < convertedViewReels[k].Count; r++)
            {
                var realIndex = convertedViewReels[k][r];
                convertedViewReels[k][r] = serverReels.GetIndex(realIndex).DrawableIndex;
            }
            // The calculator therefore sees icons grouped by diagonal rather than by vertical
            // reel.
            _landingCalculator.ProcessViewReels(convertedViewReels);
        }

        protected override bool IsLandingAllowedForReel(int reelIndex)
        {
            // The strip index is the position in DiagonalEngineStrip of the diagonal that contains
            // this animator's engine index. For example, an engine found in the list at position 2
            // checks strip 2. FindIndex yields -1 when no diagonal holds the engine, and that
            // value is passed on unchanged.
            var reelStripId =_regularConfig.DiagonalEngineStrip.FindIndex(x => x.Contains(_engineIndex));
            return _landingCalculator.IsLandingAllowed(reelStripId);
        }
    }
}
