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
    /// The free spins' animations on every engine of a multi-engine slot: each engine starts, stops on its
    /// own part of the response and shows its own win lines and scatters; the lines of every engine are
    /// taken down as the free spins begin.
    /// </summary>
    public class MultiEngineFreeSpinAnimationComponent : FreeSpinAnimationComponent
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

        public override void Initialize()
        {
            var environment = (MultiEngineMachineEnvironment)MachineEnvironment;
            _reelEngines = environment.MultiReelEngines.ReelEngines;
            _gameConfigs = environment.MultiGameConfigs;
            _responseHolder = environment.MultiResponseHolder;
            _slotState = environment.SlotState;
            _slotParams = environment.MultiSlotParams;
            _linesRenderObjects = environment.MultiLinesRenderObjects;
            _multiWildsIndexes = _slotParams.GetIconIndexes(p => p.WildIcons);
            _multiBonusIndexes = _slotParams.GetIconIndexes(p => p.BonusIcons);
            _multiScattersIndexes = _slotParams.GetIconIndexes(p => p.ScatterIcons);
            base.Initialize();
        }

        /// <summary>
        /// Whether the free spins running before this spin go on after it (a respin inside free spins).
        /// </summary>
        protected bool FreeSpinWasNotInterrupted(SpinResponse current, SpinResponse previous)
        {
            return previous?.FreeSpins != null && current.FreeSpins != null;
        }

        protected override AbstractIntervalAction GetBeginFreeSpinsEnterAction()
        {
            return new ParallelInterval(_linesRenderObjects.Select(lines => (AbstractIntervalAction)new ClearLinesAction(lines)));
        }

        protected override AbstractIntervalAction CreateStartSpinAnimation(ISpinConfig spinConfig)
        {
            return _reelEngines.CreateAllEnginesParallelAction(i => new StartSpinAction(_reelEngines[i], MachineEnvironment.AnticipatorActivator?[i],
                _gameConfigs[i].AnticipationConfig, _linesRenderObjects[i], MachineEnvironment.FreeSpinSoundModel.GetStartSpinSound(), spinConfig));
        }

        /// <summary>
        /// A free spin stops every engine at its own free-spin pace with the free-spin sounds.
        /// </summary>
        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            return _reelEngines.CreateActicipationAllEnginesParallelAction(_gameConfigs, i => new SlotStopAction(_reelEngines[i], _responseHolder.SubViewReels[i],
                _gameConfigs[i].FreeSpinConfig, _gameConfigs[i].AnticipationConfig, MachineEnvironment.FreeSpinSoundModel, MachineEnvironment.AnticipatorActivator?[i]));
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response, ISpinConfig spinConfig, IReelSoundModel soundModel)
        {
            return _reelEngines.CreateActicipationAllEnginesParallelAction(_gameConfigs, i => new SlotStopAction(_reelEngines[i], _responseHolder.SubViewReels[i],
                spinConfig, _gameConfigs[i].AnticipationConfig, soundModel, MachineEnvironment.AnticipatorActivator?[i]));
        }

        protected override AbstractIntervalAction BuildFreeSpinLineAction(SpinResponse response, ISpinConfig spinConfig)
        {
            return _reelEngines.CreateAllEnginesParallelAction(i => new FreeSpinLineAction(_reelEngines[i], _responseHolder.SubWinLines[i],
                _slotParams.MultiLineModels[i], _linesRenderObjects[i], spinConfig, MachineEnvironment.FreeSpinSoundModel.GetWinSound()));
        }

        protected override AbstractIntervalAction CreateScatterAnimation(SpinResponse response)
        {
            return _reelEngines.CreateAllEnginesParallelAction(i => new ScatterLineAction(_reelEngines[i], _responseHolder.SubViewReels[i],
                _responseHolder.SubWinLines[i], _slotParams.MultiLineModels[i], _linesRenderObjects[i], _slotState.GetSpinConfig(_gameConfigs[i]),
                LineAnimationName, GetRegularSoundModel().GetWinSound(), GetRegularSoundModel().GetStartSpinSound(), _multiScattersIndexes[i]));
        }
    }
}
