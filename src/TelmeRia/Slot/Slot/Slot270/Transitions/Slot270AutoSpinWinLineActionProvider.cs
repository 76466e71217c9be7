/*
 * Builds the auto-spin win-line animation for a slot with several reel engines. For each engine
 * index it creates an AutoSpinScaleAction. Each action gets that engine's reels, the win lines and
 * view reels stored at the same index in the response holder, the engine's spin config, the win
 * sound and a scene node found by a formatted name. The per-engine actions run in parallel and are
 * wrapped in a single sequence returned to the caller.
 */
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.Scale;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Scene;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot270.Transitions
{
    public class Slot270AutoSpinWinLineActionProvider : ISlotActionProvider<WinLineActionType>
    {
        private readonly IMultiReelEngine _multiReelEngine;
        private readonly IMultiEngineResponseHolder _responseHolder;
        private readonly IMultiEngineSlotParams _multiSlotParams;
        private readonly ISlotStateProvider _stateProvider;
        private readonly IMultiGameConfig _multiGameConfig;
        private readonly Core.Sounds.IReelSoundModel _soundModel;
        private readonly ISlotSceneProvider _slotSceneProvider;

        /// <summary>
        /// Marks this provider as the one used for auto-spin win lines.
        /// </summary>
        public WinLineActionType ActionType => WinLineActionType.AutoSpinWinLines;
        
        public Slot270AutoSpinWinLineActionProvider(IMultiReelEngine multiReelEngine, IMultiEngineResponseHolder responseHolder, IMultiEngineSlotParams multiSlotParams, IMultiGameConfig multiGameConfig, ISlotStateProvider stateProvider, Core.Sounds.IReelSoundModel soundModel, ISlotSceneProvider slotSceneProvider)
        {
            _multiReelEngine = multiReelEngine;
            _responseHolder = responseHolder;
            _multiSlotParams = multiSlotParams;
            _multiGameConfig = multiGameConfig;
            _soundModel = soundModel;
            _stateProvider = stateProvider;
            _slotSceneProvider = slotSceneProvider;
        }

        public AbstractIntervalAction GetAction()
        {
            // Every per-engine collection is read with the same engine index. The response holder,
            // the game configs and the slot params therefore need an entry for each reel engine,
            // or indexing fails.
            var allEnginesAnimAction = _multiReelEngine.ReelEngines
                .CreateAllEnginesParallelAction(engineIndex => new AutoSpinScaleAction(
                    _multiReelEngine.ReelEngines[engineIndex], 
                    _responseHolder.SubWinLines[engineIndex], 
                    _responseHolder.SubViewReels[engineIndex], 
                    GetSpinConfig(_stateProvider, engineIndex), 
                    _soundModel.GetWinSound(), 
                    GetObjectsToScale(engineIndex)));
            
            return new SequenceInterval(allEnginesAnimAction);
        }
        
        /// <summary>
        /// Uses the free-spin config while autospins are on and the regular config otherwise; for
        /// example, with IsAutospins true, engine 1 gets GameConfigs[1].FreeSpinConfig.
        /// </summary>
        private Core.BaseGame.Config.ISpinConfig GetSpinConfig(ISlotStateProvider stateProvider, int engineId)
        {
            if (!stateProvider.IsAutospins)
            {
                return _multiGameConfig.GameConfigs[engineId].RegularSpinConfig;
            }
            return _multiGameConfig.GameConfigs[engineId].FreeSpinConfig;
        }
        
        /// <summary>
        /// The engine's AnimIconHolderName is used as a format string with the engine index as its
        /// argument, so a {0} in it becomes 2 for engine 2. The resulting id is then searched for
        /// in the slot scene.
        /// </summary>
        private GameComponent GetObjectsToScale(int engineId) =>
        _slotSceneProvider.SlotScene.FindById<GameComponent>(string.Format(_multiSlotParams.Params[engineId].ResourceConvention.AnimIconHolderName, engineId));
    }
}
