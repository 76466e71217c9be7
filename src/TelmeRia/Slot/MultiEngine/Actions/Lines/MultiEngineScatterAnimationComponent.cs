/*
 * Builds the scatter-win sequence of a slot with several reel engines by overriding
 * ScatterAnimationComponent's stop and scatter-line factories. Initialize casts the machine
 * environment, keeps its per-engine collections and derives each engine's scatter icon indexes,
 * then runs the base initialization. Both factories create one action per engine index i and run
 * them side by side, so engine i always reads the i-th entry of every per-engine collection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Monosyne.Actions.Interval;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Common.Infra;

namespace TelmeRia.Slot.MultiEngine.Actions.Lines
{
    /// <summary>
    /// The scatter win's animations on every engine of a multi-engine slot: every engine stops on its own
    /// part of the response, then each shows its own scatter icons.
    /// </summary>
    public class MultiEngineScatterAnimationComponent : ScatterAnimationComponent
    {
        protected ReadOnlyCollection<ReelEngine> _reelEngines;
        protected ReadOnlyCollection<IGameConfig> _gameConfigs;
        protected MultiEngineResponseHolder _responseHolder;
        protected SlotStateProvider _slotState;
        protected MultiEngineSlotParams _slotParams;
        protected ReadOnlyCollection<IReelsLinesObject> _linesRenderObjects;
        protected List<List<int>> _multiScattersIndexes;

        public override void Initialize()
        {
            // The cast throws InvalidCastException when the environment is not a
            // MultiEngineMachineEnvironment.
            var environment = (MultiEngineMachineEnvironment)MachineEnvironment;
            _reelEngines = environment.MultiReelEngines.ReelEngines;
            _gameConfigs = environment.MultiGameConfigs;
            _responseHolder = environment.MultiResponseHolder;
            _slotState = environment.SlotState;
            _slotParams = environment.MultiSlotParams;
            _linesRenderObjects = environment.MultiLinesRenderObjects;
            // Holds one scatter index list per engine, in engine order, for
            // BuildScatterLineAnimation.
            _multiScattersIndexes = _slotParams.GetIconIndexes(p => p.ScatterIcons);
            base.Initialize();
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // This is the same stop as for bonus wins: each engine stops on SubViewReels[i] with
            // its own spin config, and a null AnticipatorActivator gives every engine null.
            return _reelEngines.CreateActicipationAllEnginesParallelAction(_gameConfigs, i => new SlotStopAction(_reelEngines[i], _responseHolder.SubViewReels[i],
                _slotState.GetSpinConfig(_gameConfigs[i]), _gameConfigs[i].AnticipationConfig, GetRegularSoundModel(), MachineEnvironment.AnticipatorActivator?[i]));
        }

        protected override AbstractIntervalAction BuildScatterLineAnimation(SpinResponse response)
        {
            // Each engine's scatter action gets both the win sound and the start-spin sound of the
            // regular sound model, plus that engine's win lines and scatter indexes.
            return _reelEngines.CreateAllEnginesParallelAction(i => new ScatterLineAction(_reelEngines[i], _responseHolder.SubViewReels[i],
                _responseHolder.SubWinLines[i], _slotParams.MultiLineModels[i], _linesRenderObjects[i], _slotState.GetSpinConfig(_gameConfigs[i]),
                LineAnimationName, GetRegularSoundModel().GetWinSound(), GetRegularSoundModel().GetStartSpinSound(), _multiScattersIndexes[i]));
        }
    }
}
