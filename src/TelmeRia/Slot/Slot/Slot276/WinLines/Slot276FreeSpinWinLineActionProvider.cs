/*
 * Provides the free-spin win line animation as one action that runs a FreeSpinScaleAction for each
 * reel engine in parallel. GetAction passes each engine index to CreateAction, which reads that
 * index's win lines, view reels, game config and scene holder.
 */
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.Scale;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Scene;
using Monosyne.Actions.Interval;
using Monosyne.Components;

namespace TelmeRia.Slot.Slot.Slot276.WinLines
{
    public class Slot276FreeSpinWinLineActionProvider : ISlotActionProvider<WinLineActionType>
    {
        private readonly IMultiEngineResponseHolder _responseHolder;
        private readonly IMultiReelEngine _multiReelEngines;
        private readonly IMultiGameConfig _multiGameConfig;
        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly IReelSoundModel _soundModel;
        private readonly IMultiEngineSlotParams _multiSlotParams;
        /// <summary>
        /// Identifies this provider as the FreeSpin kind among win line action providers.
        /// </summary>
        public WinLineActionType ActionType => WinLineActionType.FreeSpin;
        public Slot276FreeSpinWinLineActionProvider(IMultiEngineResponseHolder responseHolder, IMultiReelEngine multiReelEngines, IMultiGameConfig multiGameConfig, ISlotSceneProvider slotSceneProvider, IReelSoundModel soundModel, IMultiEngineSlotParams multiSlotParams)
        {
            _responseHolder = responseHolder;
            _multiReelEngines = multiReelEngines;
            _multiGameConfig = multiGameConfig;
            _slotSceneProvider = slotSceneProvider;
            _soundModel = soundModel;
            _multiSlotParams = multiSlotParams;
        }
        public AbstractIntervalAction GetAction()
        {
            return MultiEngineUtils.CreateAllEnginesParallelAction(_multiReelEngines.ReelEngines, CreateAction);
        }
        private FreeSpinScaleAction CreateAction(int i)
        {
            // This always uses the free-spin config, unlike the scatter provider, which switches
            // on autospins. Win lines come before view reels in this constructor's argument order.
            return new FreeSpinScaleAction(_multiReelEngines.ReelEngines[i], _responseHolder.SubWinLines[i],
                _responseHolder.SubViewReels[i], _multiGameConfig.GameConfigs[i].FreeSpinConfig, 
                _soundModel.GetWinSound(), GetObjectsToScale(i));
        }
        private GameComponent GetObjectsToScale(int engineId)
        {
            // The holder name template is formatted with the engine index, so each engine animates
            // its own holder.
            return _slotSceneProvider.SlotScene.FindById<GameComponent>(
                string.Format(_multiSlotParams.Params[engineId].ResourceConvention.AnimIconHolderName, engineId));
        }
    }
}
