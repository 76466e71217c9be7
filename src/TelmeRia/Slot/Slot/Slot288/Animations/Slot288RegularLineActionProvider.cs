/*
 * Builds the win-line animation actions for a multi-engine slot from the current spin response.
 * The regular provider makes one line action per reel engine and runs them together. It feeds each
 * action the entries at that engine's index from the response holder, slot params, line render
 * objects and game configs. The scatter provider reads the same kinds of data, but only for the
 * one engine index set in the custom config, and builds a single action.
 * Slot288RegularSpinLineAction reuses the base line playback and only swaps in blink actions that
 * also receive the shared expanded icon holder.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot137.Animations.Actions;
using TelmeRia.Slot.Slot.Slot288.ExpandedIcons;
using JetBrains.Annotations;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot288.Animations
{
    /// <summary>
    /// Plays regular win lines on every reel engine in parallel; engine i gets its own view reels,
    /// win lines, line model and icon lists.
    /// </summary>
    public class Slot288RegularLineActionProvider : ISlotActionProvider<WinLineActionType>
    {
        private readonly IMultiEngineReelsLinesObject _reelsLinesObject;
        private readonly IMultiEngineResponseHolder _responseHolder;
        /// <summary>
        /// One holder instance is handed to every engine's action. The other dependencies are
        /// collections that are indexed per engine.
        /// </summary>
        private readonly Slot288ExpandedIconHolder _expandedIconHolder;
        private readonly ISlotStateProvider _slotStateProvider;
        private readonly Shared.Slot.EnvironmentComponents.Decorators.IMultiEngineSlotParams _slotParams;
        private readonly Shared.Slot.MultiEngine.IMultiReelEngine _reelEngines;
        private readonly Shared.Slot.EnvironmentComponents.Decorators.IMultiGameConfig _gameConfigs;
        private readonly IReelSoundModel _reelSoundModel;

        /// <summary>
        /// Arguments are stored without checks, so a null dependency shows up only when GetAction
        /// dereferences it.
        /// </summary>
        public Slot288RegularLineActionProvider(
            IMultiEngineReelsLinesObject reelsLinesObject,
            IMultiEngineResponseHolder responseHolder,
            ISlotStateProvider slotStateProvider,
            Shared.Slot.EnvironmentComponents.Decorators.IMultiEngineSlotParams slotParams,
            Shared.Slot.MultiEngine.IMultiReelEngine reelEngines,
            Shared.Slot.EnvironmentComponents.Decorators.IMultiGameConfig gameConfigs,
            IReelSoundModel reelSoundModel,
            Slot288ExpandedIconHolder expandedIconHolder)
        {
            _reelsLinesObject = reelsLinesObject;
            _responseHolder = responseHolder;
            _slotStateProvider = slotStateProvider;
            _slotParams = slotParams;
            _reelEngines = reelEngines;
            _gameConfigs = gameConfigs;
            _reelSoundModel = reelSoundModel;
            _expandedIconHolder = expandedIconHolder;
        }

        /// <summary>
        /// Reports the RegularWinLines type, while the scatter provider below reports
        /// ScatterWinLines.
        /// </summary>
        public WinLineActionType ActionType => WinLineActionType.RegularWinLines;

        /// <summary>
        /// Each call builds new actions from whatever the response holder contains at that moment,
        /// so it must run after the response for the spin has been stored.
        /// </summary>
        public AbstractIntervalAction GetAction()
        {
            // The lambda receives engine index i and reads entry i of every per-engine collection,
            // so those collections must line up with ReelEngines and have at least as many
            // entries. For example, with two engines, index 1 gets SubViewReels[1],
            // SubWinLines[1], MultiLineModels[1] and Params[1]. The spin config combines the
            // current slot state with that engine's game config. Wild, bonus and scatter icons are
            // reduced to new lists of icon indexes for each engine.
            return _reelEngines.ReelEngines.CreateAllEnginesParallelAction(i =>
                new Slot288RegularSpinLineAction(
                    _reelEngines.ReelEngines[i],
                    _responseHolder.SubViewReels[i],
                    _responseHolder.SubWinLines[i],
                    _expandedIconHolder,
                    _slotParams.MultiLineModels[i],
                    _reelsLinesObject.MultiLinesRenderObjects[i],
                    MultiEngineUtils.GetSpinConfig(_slotStateProvider, _gameConfigs.GameConfigs[i]),
                    "repeated",
                    _slotParams.Params[i].WildIcons.Select(icon => icon.IconIndex).ToList(),
                    _slotParams.Params[i].BonusIcons.Select(icon => icon.IconIndex).ToList(),
                    _slotParams.Params[i].ScatterIcons.Select(icon => icon.IconIndex).ToList(),
                    _reelSoundModel.GetWinSound()
                )
            );
        }
    }

    /// <summary>
    /// Regular line playback whose single-line blink actions also receive the expanded wild holder,
    /// so tall wilds take part in line animations.
    /// </summary>
    public class Slot288RegularSpinLineAction : RegularSpinLineAction
    {
        /// <summary>
        /// This is the same holder the provider passes to every engine. It is kept only so it can
        /// be forwarded to the single-line blink actions.
        /// </summary>
        private readonly Slot288ExpandedIconHolder _expandedIconHolder;
    
        public Slot288RegularSpinLineAction(
            IReelEngine engine,
            List<List<int>> viewReels,
            IEnumerable<Line> winLines,
            Slot288ExpandedIconHolder expandedIconHolder,
            Core.Lines.ILineModel lineModel,
            IReelsLinesObject lineRenderer,
            TelmeRia.Core.BaseGame.Config.ISpinConfig config,
            string animation,
            [ItemCanBeNull] List<int> wildIndexes,
            List<int> bonusIndexes,
            List<int> scatterIndexes,
            ISoundPlayerWrapper sound
        ) : base(engine, viewReels, winLines, lineModel, lineRenderer, config, animation, wildIndexes,
            bonusIndexes, scatterIndexes, sound)
        {
            // All other arguments go to the base class unchanged. The overrides below read them
            // back through the base members Engine, WinLines, LineModel, LineRenderer, Config and
            // Animation.
            _expandedIconHolder = expandedIconHolder;
        }

        /// <summary>
        /// The silent variant passes null for the sound.
        /// </summary>
        protected override AbstractIntervalAction GetSingleLineWithoutSoundAction(Line line)
        {
            // A new blink action is created on each call. GetAnimationItem(line) supplies the part
            // specific to the line, and everything else is shared state from the base class.
            return new Slot288SingleLineBlinkAction(Engine, WinLines, LineModel, LineRenderer, Config, Animation,
                GetAnimationItem(line), _expandedIconHolder, null);
        }

        /// <summary>
        /// Wild indexes are passed in so wilds on the line are animated with the expanded wild
        /// holder. Both trailing sound-related arguments are null.
        /// </summary>
        protected override AbstractIntervalAction GetSingleLineWithSoundAction(Line line)
        {
            // The argument order differs from the silent variant. Win lines, the animation item,
            // wild indexes and the holder come before the line model. _wildIndexes is the
            // base-class field, not a list built here.
            return new Slot288SingleLineSoundBlinkAction(Engine, WinLines, GetAnimationItem(line), _wildIndexes,
                _expandedIconHolder, null, LineModel, LineRenderer, Config, Animation, null);
        }
    }

    /// <summary>
    /// Scatter wins are shown only on the engine at RegularEngineIndex; other engines get no
    /// scatter action from this provider.
    /// </summary>
    public class Slot288ScatterLineActionProvider : ISlotActionProvider<WinLineActionType>
    {
        private readonly IMultiEngineReelsLinesObject _reelsLinesObject;
        private readonly IMultiEngineResponseHolder _responseHolder;
        private readonly ISlotStateProvider _slotStateProvider;
        private readonly Shared.Slot.EnvironmentComponents.Decorators.IMultiEngineSlotParams _slotParams;
        private readonly Shared.Slot.MultiEngine.IMultiReelEngine _reelEngines;
        private readonly Shared.Slot.EnvironmentComponents.Decorators.IMultiGameConfig _gameConfigs;
        private readonly IReelSoundModel _reelSoundModel;
        /// <summary>
        /// This field supplies RegularEngineIndex, the only engine index this provider reads.
        /// </summary>
        private readonly Config.Slot288CustomConfig _customConfig;

        public WinLineActionType ActionType => WinLineActionType.ScatterWinLines;

        /// <summary>
        /// As with the regular provider, dependencies are stored without checks.
        /// </summary>
        public Slot288ScatterLineActionProvider(
            IMultiEngineReelsLinesObject reelsLinesObject,
            IMultiEngineResponseHolder responseHolder,
            ISlotStateProvider slotStateProvider,
            Shared.Slot.EnvironmentComponents.Decorators.IMultiEngineSlotParams slotParams,
            Shared.Slot.MultiEngine.IMultiReelEngine reelEngines,
            Shared.Slot.EnvironmentComponents.Decorators.IMultiGameConfig gameConfigs,
            IReelSoundModel reelSoundModel,
            Config.Slot288CustomConfig customConfig)
        {
            _reelsLinesObject = reelsLinesObject;
            _responseHolder = responseHolder;
            _slotStateProvider = slotStateProvider;
            _slotParams = slotParams;
            _reelEngines = reelEngines;
            _gameConfigs = gameConfigs;
            _reelSoundModel = reelSoundModel;
            _customConfig = customConfig;
        }

        /// <summary>
        /// Unlike the regular provider, this returns one action rather than a parallel group. The
        /// scatter action gets both the win sound and the start-spin sound. The scatter icon
        /// indexes are passed as a lazy Select sequence without ToList, so the projection runs each
        /// time the action enumerates them.
        /// </summary>
        public AbstractIntervalAction GetAction()
        {
            // Every per-engine collection is indexed with RegularEngineIndex, so that index must
            // be valid for every one of them.
            return new Slot137ScatterLineAction(
                _reelEngines.ReelEngines[_customConfig.RegularEngineIndex],
                _responseHolder.SubViewReels[_customConfig.RegularEngineIndex],
                _responseHolder.SubWinLines[_customConfig.RegularEngineIndex],
                _slotParams.MultiLineModels[_customConfig.RegularEngineIndex],
                _reelsLinesObject.MultiLinesRenderObjects[_customConfig.RegularEngineIndex],
                MultiEngineUtils.GetSpinConfig(_slotStateProvider, _gameConfigs.GameConfigs[_customConfig.RegularEngineIndex]),
                "repeated",
                _reelSoundModel.GetWinSound(),
                _reelSoundModel.GetStartSpinSound(),
                _slotParams.Params[_customConfig.RegularEngineIndex].ScatterIcons.Select(icon => icon.IconIndex)
            );
        }
    }
}
