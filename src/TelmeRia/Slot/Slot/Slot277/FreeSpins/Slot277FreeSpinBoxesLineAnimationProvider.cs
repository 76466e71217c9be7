/*
 * Builds the free-spin win presentation as two phases run one after the other: first every reel
 * engine scales its single-icon "box" wins, then every engine plays its normal win-line animation.
 * Both phases go through MultiEngineUtils.CreateAllEnginesParallelAction, which calls a factory
 * with each engine index i. The factory pulls that engine's entry from several index-aligned
 * collections. The box phase takes its lines from the one engine named by the free-spins config
 * but hands them to every engine. The scale targets come from scene holders whose ids are built
 * from each engine's resource convention and index.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.FreeSpins;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.Scale;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Scene;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot277.FreeSpins
{
    public class Slot277FreeSpinBoxesLineAnimationProvider : ISlotActionProvider<WinLineActionType>
    {
        /// <summary>
        /// Line index written into each box line that GetBoxesLines produces, whatever index the
        /// source line had.
        /// </summary>
        private const int DefaultWinLineId = 1;
        /// <summary>
        /// A win line counts as a box only when it covers exactly this many icons.
        /// </summary>
        private const int SingleIconLineIconsCount = 1;
        
        private readonly IMultiEngineResponseHolder _responseHolder;
        private readonly IMultiEngineSlotParams _multiSlotParams;
        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly IMultiReelEngine _multiReelEngines;
        private readonly IMultiGameConfig _multiGameConfig;
        private readonly ILineModelProvider _lineModelProvider;
        private readonly IMultiEngineReelsLinesObject _multiEngineReelsLinesObject;
        private readonly IReelSoundModel _soundModel;
        private readonly Slot277FreeSpinsConfig _freeSpinsConfig;
        /// <summary>
        /// Looked up on first use rather than in the constructor, so building the provider does not
        /// search the sound scene. The same sound wrapper is then shared by every engine's scale
        /// action.
        /// </summary>
        private readonly Lazy<ISoundPlayerWrapper> _boxesRevealSound;

        public Slot277FreeSpinBoxesLineAnimationProvider(IMultiEngineResponseHolder responseHolder,
            IMultiReelEngine multiReelEngines,
            IMultiGameConfig multiGameConfig,
            ILineModelProvider lineModelProvider, IMultiEngineReelsLinesObject multiEngineReelsLinesObject,
            IReelSoundModel soundModel,
            ISlotSceneProvider slotSceneProvider,
            IMultiEngineSlotParams multiSlotParams,
            Slot277FreeSpinsConfig freeSpinsConfig)
        {
            _responseHolder = responseHolder;
            _multiReelEngines = multiReelEngines;
            _multiGameConfig = multiGameConfig;
            _lineModelProvider = lineModelProvider;
            _multiEngineReelsLinesObject = multiEngineReelsLinesObject;
            _soundModel = soundModel;
            _freeSpinsConfig = freeSpinsConfig;
            _slotSceneProvider = slotSceneProvider;
            _multiSlotParams = multiSlotParams;

            _boxesRevealSound = new Lazy<ISoundPlayerWrapper>(() =>
                slotSceneProvider.SoundScene.FindById("icon_13_sound").ToSoundWrapper());
        }

        public WinLineActionType ActionType => WinLineActionType.FreeSpinLine;

        public AbstractIntervalAction GetAction()
        {
            // Order matters: the lines start only after every engine's scale action has finished,
            // because SequenceInterval runs its children one after the other.
            return new SequenceInterval(GetBoxesScaleAction(), GetLinesAnimations());
        }

        private AbstractIntervalAction GetLinesAnimations()
        {
            // Engine i is paired with SubWinLines[i], MultiLinesRenderObjects[i] and
            // GameConfigs[i]. Each of these must have an entry for every engine index.
            return MultiEngineUtils.CreateAllEnginesParallelAction(_multiReelEngines.ReelEngines,
                i => new FreeSpinLineAction(_multiReelEngines.ReelEngines[i],
                    _responseHolder.SubWinLines[i],
                    _lineModelProvider.LineModel,
                    _multiEngineReelsLinesObject.MultiLinesRenderObjects[i],
                    _multiGameConfig.GameConfigs[i].FreeSpinConfig,
                    _soundModel.GetWinSound()));
        }
        
        private AbstractIntervalAction GetBoxesScaleAction()
        {
            // GetBoxesLines and GetObjectsToScale run once for each engine index inside this
            // factory. Every engine gets its own copy of the same box lines, and its own scale
            // target taken from a freshly built holder list.
            return MultiEngineUtils.CreateAllEnginesParallelAction(_multiReelEngines.ReelEngines,
                i => new FreeSpinScaleAction(_multiReelEngines.ReelEngines[i],
                    GetBoxesLines(),
                    _responseHolder.SubViewReels[i],
                    _multiGameConfig.GameConfigs[i].FreeSpinConfig,
                    _boxesRevealSound.Value,
                    GetObjectsToScale()[i]));
        }

        private List<Line> GetBoxesLines()
        {
            // Reads only the engine at _freeSpinsConfig.EngineIndex. For example, if that engine's
            // lines cover 1, 3 and 1 icons, two Lines come back, each with LineIndex 1 and with
            // the icons and win amount of its source. An empty result is passed on as an empty
            // list.
            return _responseHolder
                .SubWinLines[_freeSpinsConfig.EngineIndex]
                .Where(l => l.IconsIndexes.Count == SingleIconLineIconsCount)
                .Select(l=> new Line { LineIndex = DefaultWinLineId, IconsIndexes = l.IconsIndexes, WinAmount = l.WinAmount})
                .ToList();
        }

        /// <summary>
        /// Position i in the returned list is the holder for engine i, so Params must list at least
        /// as many entries as there are engines, in the same order.
        /// </summary>
        protected virtual ReadOnlyCollection<GameComponent> GetObjectsToScale()
        {
            var list = new List<GameComponent>();
            for (var i = 0; i < _multiSlotParams.Params.Count; i++)
            {
                // The engine index fills the {0} placeholder of AnimIconHolderName. If the
                // convention were "holder_{0}", index 1 would look up "holder_1".
                list.Add(_slotSceneProvider.SlotScene
                    .FindById((string.Format(_multiSlotParams.Params[i].ResourceConvention.AnimIconHolderName, i))));
            }

            return list.AsReadOnly();
        }
    }
}
