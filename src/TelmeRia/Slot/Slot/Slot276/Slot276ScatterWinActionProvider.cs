/*
 * Builds the scatter-win animation as one action that runs a ScatterScaleAction for each reel
 * engine in parallel. GetAction hands each engine index to CreateAction, which reads that index's
 * view reels, win lines, game config, scatter icon indices and scene holder. Every per-engine
 * collection it reads must therefore have an entry for each engine. Spin timing comes from the
 * free-spin config while autospins are on, and from the regular config otherwise.
 */
using System.Linq;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Scale;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Scene;
using Monosyne.Actions.Interval;
using Monosyne.Components;

namespace TelmeRia.Slot.Slot.Slot276
{
    public class Slot276ScatterWinActionProvider : ISlotActionProvider
    {
        private readonly IMultiEngineResponseHolder _responseHolder;
        private readonly ISlotStateProvider _slotStateProvider;
        private readonly IMultiGameConfig _multiGameConfig;
        private readonly IReelSoundModel _soundModel;
        private readonly IMultiEngineSlotParams _multiSlotParams;
        private readonly ISlotSceneProvider _sceneProvider;
        private readonly IMultiReelEngine _multiReelEngines;
        public Slot276ScatterWinActionProvider(IMultiEngineResponseHolder responseHolder, ISlotStateProvider slotStateProvider, IMultiGameConfig multiGameConfig, IReelSoundModel soundModel, IMultiEngineSlotParams multiSlotParams, ISlotSceneProvider sceneProvider, IMultiReelEngine multiReelEngines)
        {
            _responseHolder = responseHolder;
            _slotStateProvider = slotStateProvider;
            _multiGameConfig = multiGameConfig;
            _soundModel = soundModel;
            _multiSlotParams = multiSlotParams;
            _sceneProvider = sceneProvider;
            _multiReelEngines = multiReelEngines;
        }

        public AbstractIntervalAction GetAction()
        {
            return
                MultiEngineUtils.CreateAllEnginesParallelAction(_multiReelEngines.ReelEngines,
                    CreateAction);
        }
        /// <summary>
        /// The engine index i selects matching entries from the engines, the response holder, the
        /// game configs and the slot params. The win sound and start-spin sound come from the
        /// shared sound model, and "repeated" is passed as the animation name.
        /// </summary>
        private ScatterScaleAction CreateAction(int i)
        {
            return new ScatterScaleAction(_multiReelEngines.ReelEngines[i], _responseHolder.SubViewReels[i],
                _responseHolder.SubWinLines[i], GetSpinConfig(_slotStateProvider, _multiGameConfig.GameConfigs[i]),
                "repeated", _soundModel.GetWinSound(), _soundModel.GetStartSpinSound(),
                _multiSlotParams.Params[i].ScatterIcons.Select(icon => icon.IconIndex),
                GetObjectsToScale(i));
        }
        private GameComponent GetObjectsToScale(int engineId)
        {
            // The holder name template is formatted with the engine index, so a {0} placeholder in
            // it becomes 0 for the first engine, 1 for the second, and so on.
            return _sceneProvider.SlotScene.FindById<GameComponent>(
                string.Format(_multiSlotParams.Params[engineId].ResourceConvention.AnimIconHolderName, engineId));
        }
        private static ISpinConfig GetSpinConfig(ISlotStateProvider slotState,
                                 IGameConfig config)
        {
            return slotState.IsAutospins ? config.FreeSpinConfig : config.RegularSpinConfig;
        }
    }
}
