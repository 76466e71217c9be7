/*
 * Drives the multi-engine stop and scatter-win presentation. CreateSlotStopAction lets the landing
 * animators read the stop response, then stops every engine with a Slot143SlotStopAction in an
 * anticipated series. BuildScatterLineAnimation runs the same response step and builds one
 * Slot143ScatterExpandableWildLineAction per engine, all in parallel. Each line action first
 * expands wilds, then plays the line blinks with sound and the scatter line, and finally stops the
 * wild animations. The wild operations used depend on whether regular free spins are active when
 * the scatter animation is built.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Actions.ExpandableWilds;
using TelmeRia.Slot.Actions.Sounds;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Actions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot143.Animations
{
    internal class Slot143ScatterAnimationComponent : MultiEngineScatterAnimationComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;
        private readonly ExpandableWildOperations _freeSpinsWildOperations;
        private readonly Slot143RegularSpinsExpandableWildOperations _regularSpinsWildOperations;
        /// <summary>
        /// Holds one wild activator per engine, indexed like _reelEngines; it is set in Initialize,
        /// so Initialize must run before scatter animations are built.
        /// </summary>
        private ReadOnlyCollection<IReelAnimationActivator> _wildAnimationActivators;

        public Slot143ScatterAnimationComponent(Slot143FreeSpinsExpandableWildOperations freeSpinsExpandableWildOperations,
            Slot143RegularSpinsExpandableWildOperations regularSpinsWildOperations,
            IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
            _freeSpinsWildOperations = freeSpinsExpandableWildOperations;
            _regularSpinsWildOperations = regularSpinsWildOperations;
        }

        public override void Initialize()
        {
            base.Initialize();
            _wildAnimationActivators = ((MultiEngineMachineEnvironment)MachineEnvironment).MultiEngineWildActivators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // The landing animators take the current stop response before the per-engine stop
            // actions that receive them are built.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);

            // The factory is called once for each engine index i, and the final true turns
            // anticipation on.
            return MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(_reelEngines, _gameConfigs,
                i => new Slot143SlotStopAction(i, _reelEngines[i], _responseHolder.SubViewReels[i],
                    MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]),
                    _gameConfigs[i].AnticipationConfig,
                    GetRegularSoundModel(),
                    MachineEnvironment.AnticipatorActivator[i],
                    _landingAnimators,
                    true));
        }

        protected override AbstractIntervalAction BuildScatterLineAnimation(SpinResponse response)
        {
            // Runs the same response step as the stop action before the line actions are built.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            var soundModel = GetRegularSoundModel();

            // The free-spins wild operations are used only during regular free spins, and every
            // other spin uses the regular-spin operations.
            var wildOperation = MachineEnvironment.SlotState.IsRegularFreespins
                ? _freeSpinsWildOperations
                : _regularSpinsWildOperations;
            // Every argument is taken by engine index, so the sub view reels, sub win lines, line
            // models, line renderers, configs and wild activators all need an entry for each
            // engine.
            return MultiEngineUtils.CreateAllEnginesParallelAction(_reelEngines, i =>
                new Slot143ScatterExpandableWildLineAction(
                    _reelEngines[i],
                    _responseHolder.SubViewReels[i],
                    _responseHolder.SubWinLines[i],
                    _slotParams.MultiLineModels[i],
                    _linesRenderObjects[i],
                    _gameConfigs[i].FreeSpinConfig,
                    "repeated",
                    soundModel.GetWinSound(),
                    soundModel.GetStartSpinSound(),
                    Slot143Constants.ScatterIds,
                    Slot143Constants.WildIds,
                    _slotParams.WildEnumerator,
                    _wildAnimationActivators[i],
                    wildOperation));
        }
    }

    /// <summary>
    /// Scatter win action that expands wilds before the whole line presentation and stops their
    /// animation after it, using whichever wild operations it is given.
    /// </summary>
    internal class Slot143ScatterExpandableWildLineAction : ScatterExpandableWildLineAction
    {
        public Slot143ScatterExpandableWildLineAction(ReelEngine engine,
            List<List<int>> viewReels,
            IEnumerable<Line> winLines,
            TelmeRia.Core.Lines.ILineModel lineModel,
            TelmeRia.Core.ReelsSceneObjects.IReelsLinesObject lineRenderer,
            TelmeRia.Core.BaseGame.Config.ISpinConfig config,
            string animation,
            ReelsEngine.V2ToV3Migration.ISoundPlayerWrapper winLinesSound,
            ReelsEngine.V2ToV3Migration.ISoundPlayerWrapper spinSound,
            IEnumerable<int> scatterIcons,
            List<int> wildIcons,
            TelmeRia.Core.Icons.IWildEnumerator wildEnumerator,
            IReelAnimationActivator wildActivator,
            IExpandableWildOperations wildOperations)
            : base(engine, viewReels, winLines, lineModel, lineRenderer, config, animation, winLinesSound, spinSound, scatterIcons, wildIcons, wildEnumerator, wildActivator, wildOperations)
        {
        }

        protected override AbstractIntervalAction Build()
        {
            // Item1 holds the reel parameters needed later to stop the wild animation, and Item2
            // is the expand action.
            var expandResult = WildOperations.ExpandWildAction(ViewReels, WildIcons, WildEnumerator, WildActivator, WildReels);
            var reelsParams = expandResult.Item1;
            var expandAction = expandResult.Item2;
            var actions = new List<AbstractIntervalAction>();
            var scatterAnimationItem = CreateAnimationItem();
            // When every win line has index 0, or there are none, the sound is stopped and no
            // all-lines blink plays; otherwise the win sound plays around the blink.
            if (WinLines.Count(p => p.LineIndex != 0) == 0)
            {
                actions.Add(CreateStopSoundAction());
            }
            else
            {
                actions.Add(new PlaySoundAction(WinSound));
                actions.Add(AllLinesBlinkAction());
                actions.Add(new StopSoundAction(WinSound));
            }
            // The scatter line's sound and blink follow in both branches.
            actions.Add(CreateSingleLineSoundBlinkAction(scatterAnimationItem));
            // The order is expand, then the presentation, then stopping the wild animation with
            // the parameters returned by the expand step.
            return new SeriesAction(expandAction,
                new SeriesAction(actions),
                WildOperations.GetStopWildAction(WildActivator, reelsParams));
        }

        protected override AbstractIntervalAction AllLinesBlinkAction()
        {
            // Wraps the base all-lines blink in the wild operations with an empty activator
            // parameter list, and keeps only Item2, the resulting action.
            return WildOperations.AllLinesBlinkAction(
                base.AllLinesBlinkAction(), new List<SlotCommon.Slot94.ReelActivatorParameters>(),
                ViewReels, WinLines, WildIcons, WildEnumerator, WildActivator, WildReels, ReelCount).Item2;
        }

        protected override TelmeRia.Core.BaseGame.AnimationLinesDataItem CreateAnimationItem()
        {
            var animationsItem = new TelmeRia.Core.BaseGame.AnimationLinesDataItem();

            // The scatter line is looked up using the engine's reel count as its index; for
            // example, 5 on a five-reel engine.
            var lineIndex = Engine.ReelConfig.ReelCount;
            var line = GetScatterLine(lineIndex);
            // If there is no scatter line, or it has no icon indexes, the item is returned empty.
            if (line?.IconsIndexes == null)
                return animationsItem;

            foreach (var icons in line.IconsIndexes)
            {
                animationsItem.IconsBatch.Add(GetIconInfo(icons));
            }

            return animationsItem;
        }
    }
}
