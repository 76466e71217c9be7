/*
 * Customises scatter animation for a multi-engine slot. The component builds one
 * Slot264ScatterLineAction per engine and runs them in parallel. It also builds a stop action that
 * matches the regular one but takes the current spin config rather than the free-spin config. The
 * free-spin flag is worked out once per build from the current and previous responses and passed
 * to every line action. Slot264ScatterLineAction then outlines each scatter icon in yellow, but
 * shows nothing outside free spins when fewer scatters landed than the configured minimum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Shared.Slot.SlotCommon.Slot222.Config;
using TelmeRia.Shared.Slot.SlotCommon.Slot264;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using TelmeRia.Slot.Slot.Slot222.Animations;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Slot.Slot252.Footer;
using Monosyne;
using Monosyne.Actions.Interval;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot264.AnimationComponents
{
    internal class Slot264ScatterAnimationComponent : MultiEngineScatterAnimationComponent
    {
        private readonly IScatterWinConfig _scatterWinConfig;
        private readonly IActivityFreeSpinsDetector _activityFreeSpinsDetector;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IList<ILandingAnimator> _landingAnimators;
        private readonly IList<int> _anticipationMaxIconForWin;

        public Slot264ScatterAnimationComponent(
            IList<ILandingAnimator> landingAnimators,
            IScatterWinConfig scatterWinConfig,
            IActivityFreeSpinsDetector activityFreeSpinsDetector,
            ISlot222AnticipationMaxIconForWinConfig anticipationMaxIconForWinConfig,
            IResponseProvider<SpinResponse> responseProvider
        )
        {
            _scatterWinConfig = scatterWinConfig;
            _activityFreeSpinsDetector = activityFreeSpinsDetector;
            _responseProvider = responseProvider;

            _landingAnimators = landingAnimators;
            _anticipationMaxIconForWin = anticipationMaxIconForWinConfig.AnticipationMaxIconForWin;
        }

        protected override AbstractIntervalAction BuildScatterLineAnimation(SpinResponse response)
        {
            // Worked out once so every engine's line action gets the same flag; it reads
            // _responseProvider.Current and Previous, not the response argument.
            var isFreeSpins = _activityFreeSpinsDetector.IsActive(
                _responseProvider.Current.ViewReels,
                _responseProvider.Current,
                _responseProvider.Previous
            );

            // All engines animate at once. Each is given the animation name "repeated", its own
            // sub win lines and line renderer, and the scatter icon indices from its own slot
            // params.
            return MultiEngineUtils.CreateAllEnginesParallelAction(
                _reelEngines,
                i => new Slot264ScatterLineAction(
                    _reelEngines[i],
                    _responseHolder.SubViewReels[i],
                    _responseHolder.SubWinLines[i],
                    _slotParams.MultiLineModels[i],
                    _linesRenderObjects[i],
                    MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]),
                    "repeated",
                    GetRegularSoundModel().GetWinSound(),
                    GetRegularSoundModel().GetStartSpinSound(),
                    _slotParams.Params[i].ScatterIcons.Select(icon => icon.IconIndex),
                    _scatterWinConfig,
                    isFreeSpins
                )
            );
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // The same landing-animator step as the regular stop path, done before the per-engine
            // stop actions are built.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);

            // Differs from the regular component in two ways: it passes GetSpinConfig(_slotState,
            // ...) where that one passes FreeSpinConfig, and it appends no force-finish animation.
            return MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(_reelEngines, _gameConfigs,
                i => new Slot222SequentialAnticipatedSlotStopActionWithLandingAnimation(
                    i,
                    _reelEngines[i],
                    _responseHolder.SubViewReels[i],
                    MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]),
                    _gameConfigs[i].AnticipationConfig,
                    GetRegularSoundModel(),
                    MachineEnvironment.AnticipatorActivator[i],
                    _landingAnimators,
                    true,
                    _anticipationMaxIconForWin
                )
            );
        }
    }

    /// <summary>
    /// A scatter line action that applies the minimum-count rule from IScatterWinConfig, skipping
    /// the rule during free spins.
    /// </summary>
    internal class Slot264ScatterLineAction : ScatterLineAction
    {
        private readonly IScatterWinConfig _scatterWinConfig;
        private readonly bool _isFreeSpins;

        public Slot264ScatterLineAction(
            IReelEngine engine,
            List<List<int>> viewReels,
            IEnumerable<Line> winLines,
            ILineModel lineModel,
            IReelsLinesObject lineRenderer,
            ISpinConfig config,
            string animation,
            ISoundPlayerWrapper winLinesSound,
            ISoundPlayerWrapper spinSound,
            IEnumerable<int> scatterIcons,
            IScatterWinConfig scatterWinConfig,
            bool isFreeSpins
        ) : base(
            engine,
            viewReels,
            winLines,
            lineModel,
            lineRenderer,
            config,
            animation,
            winLinesSound,
            spinSound,
            scatterIcons
        )
        {
            _scatterWinConfig = scatterWinConfig;
            _isFreeSpins = isFreeSpins;
        }

        /// <summary>
        /// Returns an empty item, with no lines or icons, when there is no scatter line or when too
        /// few scatters landed outside free spins; otherwise it adds one outline and one icon entry
        /// per scatter.
        /// </summary>
        protected override AnimationLinesDataItem CreateAnimationItem()
        {
            var item = new AnimationLinesDataItem();
            var reelCount = Engine.ReelConfig.ReelCount;
            var scatterLine = GetScatterLine(reelCount);
            // The null-conditional covers both a null scatter line and a line whose IconsIndexes
            // is null.
            if (scatterLine?.IconsIndexes == null)
            {
                return item;
            }

            // Example: MinIconsToWin is 3 and two scatters land outside free spins, so the item
            // stays empty; the same two scatters during free spins are both highlighted.
            if (!_isFreeSpins && scatterLine.IconsIndexes.Count < _scatterWinConfig.MinIconsToWin)
            {
                return item;
            }

            foreach (var iconIndex in scatterLine.IconsIndexes)
            {
                // Lines and icons are added in pairs, so both batches end with one entry per
                // scatter icon index.
                item.LinesBatch.Add(new ColoringLine(Color.Yellow, LineModel.GetSymbolBoundLine(iconIndex).Line));
                item.IconsBatch.Add(GetIconInfo(iconIndex));
            }

            return item;
        }
    }
}
