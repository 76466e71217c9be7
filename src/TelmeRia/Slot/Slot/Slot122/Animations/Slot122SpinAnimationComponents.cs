/*
 * Builds the reel animations for the regular, free-spin and bonus modes of a multi-engine slot,
 * with one sub-action per reel engine selected by index i. Start-spin animations run all engines
 * in parallel. Stop animations are first built as a series across engines by Slot122Helper. When
 * CheckFeature finds a match on engine 0's reels, the series' child actions are passed to the
 * shared Slot122SlotStopComponent, which builds the final stop action. Otherwise the series is
 * returned as it is. The free-spin component uses each engine's FreeSpinConfig and the free-spin
 * sound model for starting, and also builds a parallel scatter animation.
 */
namespace TelmeRia.Slot.Slot.Slot122.Animations {
    using TelmeRia.Core.BaseGame.Config;
    using TelmeRia.Core.ReelNetAPI;
    using TelmeRia.Core.Sounds;
    using TelmeRia.Shared.Slot.MultiEngine;
    using TelmeRia.Slot.MultiEngine;
    using TelmeRia.Slot.MultiEngine.Actions.Lines;
    using TelmeRia.Slot.Slot.Slot122.Actions;
    using TelmeRia.Slot.SlotCommon.Slot122;
    using Monosyne.Actions;
    using Monosyne.Actions.Interval;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>Класс для создания анимации вращения барабанов</summary>
    internal class Slot122RegularSpinAnimationComponent : MultiEngineRegularSpinAnimationComponent {
        /// <summary>
        /// Stop component injected through the constructor. It is used only when the feature check
        /// on engine 0 succeeds; otherwise the plain per-engine series is returned.
        /// </summary>
        private readonly Slot122SlotStopComponent _slotStopComponent;

        public Slot122RegularSpinAnimationComponent(Slot122SlotStopComponent slotStopComponent) {
            _slotStopComponent = slotStopComponent;
        }

        /// <summary>
        /// Creates one Slot122StartParallelSpinAction per engine in parallel. Each takes that
        /// engine's anticipator, anticipation config and line render objects, plus a spin config
        /// derived from the current slot state and that engine's game config.
        /// </summary>
        protected override AbstractIntervalAction CreateStartSpinAnimation() {
            return MultiEngineUtils.CreateAllEnginesParallelAction(_reelEngines, i => new Slot122StartParallelSpinAction(
                _reelEngines[i],
                MachineEnvironment.AnticipatorActivator[i],
                _gameConfigs[i].AnticipationConfig,
                _linesRenderObjects[i],
                GetRegularSoundModel().GetStartSpinSound(),
                MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i])));
        }

        protected override AbstractIntervalAction CreateLineAnimation(SpinResponse response, IReelSoundModel soundModelFactory) {
            // Gathers one spin config per engine in engine order, because the line action receives
            // every engine at once rather than being built per engine.
            var spinConfigs = new List<ISpinConfig>();
            for (var i = 0; i < _reelEngines.Count; i++) {
                spinConfigs.Add(MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]));
            }

            // The sub-view reels, sub win lines and line models are passed as whole per-engine
            // collections. Their indices must line up with _reelEngines and spinConfigs.
            return new Slot122RegularSpinLineAction(_reelEngines, _responseHolder.SubViewReels,
                _responseHolder.SubWinLines, _slotParams.MultiLineModels, _linesRenderObjects,
                spinConfigs, "repeated", _multiWildsIndexes, _multiBonusIndexes, _multiScattersIndexes,
                soundModelFactory.GetWinSound());
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse r) {
            // The result is cast to SeriesAction so that its ChildActions can be reused below. For
            // each engine, the helper supplies the anticipation parameter and the ids of the reels
            // to force-stop.
            var animation = (SeriesAction)Slot122Helper.CreateActicipationAllEnginesSeriesAction(_reelEngines,
                _gameConfigs, (i, anticipationParameter, forceStopReelsIds) =>
                    new Slot122SlotStopAction(
                        _reelEngines,
                        i,
                        _responseHolder.SubViewReels[i],
                        MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]),
                        _gameConfigs[i].AnticipationConfig,
                        GetRegularSoundModel(),
                        MachineEnvironment.AnticipatorActivator[i],
                        anticipationParameter,
                        forceStopReelsIds,
                        (MachineEnvironment as MultiEngineMachineEnvironment).MultiSlotParams.Params[i].WildIcons,
                        MachineEnvironment.SlotState.IsRegularFreespins));

            // The feature check looks only at engine 0's view reels and engine 0's wild icons,
            // even though the stop actions cover all engines.
            return !Slot122Helper.CheckFeature(_responseHolder.SubViewReels[0], _slotParams.Params[0].WildIcons)
                ? animation
                : _slotStopComponent.GetSlotStopAction(animation.ChildActions, r);
        }
    }

    /// <summary>Класс для создания анимации вращения барабанов во время бесплатных спинов</summary>
    internal class Slot122FreeSpinAnimationComponent : MultiEngineFreeSpinAnimationComponent {
        private readonly Slot122SlotStopComponent _slotStopComponent;

        public Slot122FreeSpinAnimationComponent(Slot122SlotStopComponent slotStopComponent) {
            _slotStopComponent = slotStopComponent;
        }

        /// <summary>
        /// The spinConfig argument is not used here. Each engine takes its own FreeSpinConfig, and
        /// the start sound comes from the free-spin sound model.
        /// </summary>
        protected override AbstractIntervalAction CreateStartSpinAnimation(ISpinConfig spinConfig) {
            return MultiEngineUtils.CreateAllEnginesParallelAction(_reelEngines, i => new Slot122StartParallelSpinAction(
                _reelEngines[i],
                MachineEnvironment.AnticipatorActivator[i],
                _gameConfigs[i].AnticipationConfig,
                _linesRenderObjects[i],
                MachineEnvironment.FreeSpinSoundModel.GetStartSpinSound(),
                _gameConfigs[i].FreeSpinConfig));
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response, ISpinConfig spinConfig,
            IReelSoundModel soundModel) {
            // Unlike the regular component, this one uses the caller's soundModel and each
            // engine's FreeSpinConfig instead of a config derived from slot state.
            var animation = (SeriesAction)Slot122Helper.CreateActicipationAllEnginesSeriesAction(_reelEngines,
                _gameConfigs, (i, anticipationParameter, forceStopReelsIds) =>
                    new Slot122SlotStopAction(_reelEngines, i, _responseHolder.SubViewReels[i],
                        _gameConfigs[i].FreeSpinConfig,
                        _gameConfigs[i].AnticipationConfig,
                        soundModel,
                        MachineEnvironment.AnticipatorActivator[i],
                        anticipationParameter,
                        forceStopReelsIds,
                        (MachineEnvironment as MultiEngineMachineEnvironment).MultiSlotParams.Params[i].WildIcons,
                        MachineEnvironment.SlotState.IsRegularFreespins));

            return !Slot122Helper.CheckFeature(_responseHolder.SubViewReels[0], _slotParams.Params[0].WildIcons)
                ? animation
                : _slotStopComponent.GetSlotStopAction(animation.ChildActions, response);
        }

        /// <summary>
        /// Runs one scatter line action per engine in parallel. Each receives that engine's win
        /// lines and line model, and the scatter icons reduced to their IconIndex values. Both
        /// sounds come from the regular sound model, not the free-spin one.
        /// </summary>
        protected override AbstractIntervalAction CreateScatterAnimation(SpinResponse r) {
            return MultiEngineUtils.CreateAllEnginesParallelAction(_reelEngines, i => new Slot122ScatterLineAction(
                _reelEngines[i],
                _responseHolder.SubViewReels[i],
                _responseHolder.SubWinLines[i],
                _slotParams.MultiLineModels[i],
                _linesRenderObjects[i],
                _gameConfigs[i].FreeSpinConfig,
                "repeated",
                GetRegularSoundModel().GetWinSound(),
                GetRegularSoundModel().GetStartSpinSound(),
                _slotParams.Params[i].ScatterIcons.Select(icon => icon.IconIndex)));
        }
    }

    /// <summary>Класс для создания анимации бонусного режима</summary>
    internal class Slot122BonusSpinAnimationComponent : MultiEngineBonusAnimationComponent {
        private readonly Slot122SlotStopComponent _slotStopComponent;

        public Slot122BonusSpinAnimationComponent(Slot122SlotStopComponent slotStopComponent) {
            _slotStopComponent = slotStopComponent;
        }

        /// <summary>
        /// Builds the same stop action as the regular component, with a spin config derived from
        /// slot state and the regular sound model.
        /// </summary>
        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse r) {
            var animation = (SeriesAction)Slot122Helper.CreateActicipationAllEnginesSeriesAction(_reelEngines,
                _gameConfigs, (i, anticipationParameter, forceStopReelsIds) =>
                    new Slot122SlotStopAction(_reelEngines,
                        i, _responseHolder.SubViewReels[i],
                        MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]),
                        _gameConfigs[i].AnticipationConfig,
                        GetRegularSoundModel(),
                        MachineEnvironment.AnticipatorActivator[i],
                        anticipationParameter,
                        forceStopReelsIds,
                        (MachineEnvironment as MultiEngineMachineEnvironment).MultiSlotParams.Params[i].WildIcons,
                        MachineEnvironment.SlotState.IsRegularFreespins));

            return !Slot122Helper.CheckFeature(_responseHolder.SubViewReels[0], _slotParams.Params[0].WildIcons)
                ? animation
                : _slotStopComponent.GetSlotStopAction(animation.ChildActions, r);
        }
    }
}
