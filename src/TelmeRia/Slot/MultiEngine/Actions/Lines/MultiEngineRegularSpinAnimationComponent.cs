/*
 * Builds the regular spin's animations for a multi-engine slot as parallel actions with one action
 * per engine. Initialize reads the engines, configs, response holder, slot state, params and line
 * renderers from the multi-engine environment, and caches wild, bonus and scatter icon indexes
 * before base.Initialize runs. Each builder indexes these collections by the engine position i, so
 * they have to list engines in the same order. Start actions cover only RotationReelEngines, while
 * stop and line actions cover every engine.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Monosyne.Actions.Interval;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Common.Infra;

namespace TelmeRia.Slot.MultiEngine.Actions.Lines
{
    /// <summary>
    /// The regular spin's animations on every engine of a multi-engine slot: the rotating engines start
    /// together, every engine stops on its own part of the response (with the spin config of the slot's
    /// state), and each shows its own win lines with its own line model and renderer.
    /// </summary>
    public class MultiEngineRegularSpinAnimationComponent : RegularSpinAnimationComponent
    {
        protected ReadOnlyCollection<ReelEngine> _reelEngines;
        protected ReadOnlyCollection<IGameConfig> _gameConfigs;
        protected MultiEngineResponseHolder _responseHolder;
        protected SlotStateProvider _slotState;
        protected MultiEngineSlotParams _slotParams;
        protected ReadOnlyCollection<IReelsLinesObject> _linesRenderObjects;
        protected List<List<int>> _multiWildsIndexes;

        /// <summary>
        /// The wild activator of each engine, in engine order, as the machine's wild activator
        /// component left them in the environment.
        /// </summary>
        protected ReadOnlyCollection<TelmeRia.Core.AnimationActivators.IReelAnimationActivator> _wildAnimationActivators =>
            ((MultiEngineMachineEnvironment)MachineEnvironment).MultiEngineWildActivators;
        protected List<List<int>> _multiBonusIndexes;
        protected List<List<int>> _multiScattersIndexes;

        /// <summary>
        /// The engines that spin; all of them unless a slot keeps some still.
        /// </summary>
        protected virtual ReadOnlyCollection<ReelEngine> RotationReelEngines => _reelEngines;

        public override void Initialize()
        {
            // The cast throws InvalidCastException if the environment is not a
            // MultiEngineMachineEnvironment.
            var environment = (MultiEngineMachineEnvironment)MachineEnvironment;
            _reelEngines = environment.MultiReelEngines.ReelEngines;
            _gameConfigs = environment.MultiGameConfigs;
            _responseHolder = environment.MultiResponseHolder;
            _slotState = environment.SlotState;
            _slotParams = environment.MultiSlotParams;
            _linesRenderObjects = environment.MultiLinesRenderObjects;
            // These hold one list of icon indexes per engine, and the line actions read them with
            // the engine's index i.
            _multiWildsIndexes = _slotParams.GetIconIndexes(p => p.WildIcons);
            _multiBonusIndexes = _slotParams.GetIconIndexes(p => p.BonusIcons);
            _multiScattersIndexes = _slotParams.GetIconIndexes(p => p.ScatterIcons);
            base.Initialize();
        }

        protected override AbstractIntervalAction CreateStartSpinAnimation()
        {
            // Each rotating engine is mapped back to its position in _reelEngines, so its config,
            // renderer and anticipator match. For example, if only engines 0 and 2 of three
            // rotate, indexes 0 and 2 are used and engine 1 gets no start action.
            return new ParallelInterval(RotationReelEngines.Select(engine => _reelEngines.IndexOf(engine)).Select(i =>
                (AbstractIntervalAction)new StartSpinAction(_reelEngines[i], MachineEnvironment.AnticipatorActivator?[i], _gameConfigs[i].AnticipationConfig,
                                                            _linesRenderObjects[i], GetRegularSoundModel().GetStartSpinSound(), _slotState.GetSpinConfig(_gameConfigs[i]))));
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // Each engine stops on its own view reels at the pace that the slot state picks from
            // that engine's config. When the environment has no anticipator activator, every
            // engine gets null.
            return _reelEngines.CreateActicipationAllEnginesParallelAction(_gameConfigs, i => new SlotStopAction(_reelEngines[i], _responseHolder.SubViewReels[i],
                _slotState.GetSpinConfig(_gameConfigs[i]), _gameConfigs[i].AnticipationConfig, GetRegularSoundModel(), MachineEnvironment.AnticipatorActivator?[i]));
        }

        /// <summary>
        /// This overload applies the caller's spin config and sound model to every engine in place
        /// of the per-engine state config.
        /// </summary>
        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response, ISpinConfig spinConfig, IReelSoundModel soundModel)
        {
            return _reelEngines.CreateActicipationAllEnginesParallelAction(_gameConfigs, i => new SlotStopAction(_reelEngines[i], _responseHolder.SubViewReels[i],
                spinConfig, _gameConfigs[i].AnticipationConfig, soundModel, MachineEnvironment.AnticipatorActivator?[i]));
        }

        protected override AbstractIntervalAction CreateLineAnimation(SpinResponse response, IReelSoundModel soundModelFactory)
        {
            // Regular spins show lines at the pace that the slot state chooses for each engine.
            return CreateLineAnimation(i => _slotState.GetSpinConfig(_gameConfigs[i]), soundModelFactory);
        }

        /// <summary>
        /// Auto spins show the lines at each engine's free-spin pace.
        /// </summary>
        protected override AbstractIntervalAction CreateAutoSpinsLineAnimation(SpinResponse response, IReelSoundModel soundModelFactory)
        {
            return CreateLineAnimation(i => _gameConfigs[i].FreeSpinConfig, soundModelFactory);
        }

        /// <summary>
        /// The selector turns an engine index into its spin config, so one builder serves both
        /// regular and auto-spin lines. The win sound always comes from the given sound model.
        /// </summary>
        private AbstractIntervalAction CreateLineAnimation(System.Func<int, ISpinConfig> spinConfig, IReelSoundModel soundModelFactory)
        {
            return _reelEngines.CreateAllEnginesParallelAction(i => new RegularSpinLineAction(_reelEngines[i], _responseHolder.SubViewReels[i],
                _responseHolder.SubWinLines[i], _slotParams.MultiLineModels[i], _linesRenderObjects[i], spinConfig(i), LineAnimationName,
                _multiWildsIndexes[i], _multiBonusIndexes[i], _multiScattersIndexes[i], soundModelFactory.GetWinSound()));
        }
    }
}
