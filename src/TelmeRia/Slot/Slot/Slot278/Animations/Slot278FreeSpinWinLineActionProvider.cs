/*
 * Builds the free-spin win animation for one engine of a multi-engine slot. Every per-engine
 * collection is read with the same engine index, so the reel engine, win lines, view reels, free
 * spin config and icon holder all belong to one engine. Each GetAction call makes a new
 * FreeSpinScaleAction.
 */
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.Scale;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Scene;
using Monosyne.Actions.Interval;
using Monosyne.Components;

namespace TelmeRia.Slot.Slot.Slot278.Animations
{
    /// <summary>
    /// Free spin wins of one reel engine (the int the builder passes): all win icons together with
    /// the win sound, the way the free spins win-lines worker asks for them.
    /// </summary>
    public class Slot278FreeSpinWinLineActionProvider : ISlotActionProvider<WinLineActionType>
    {
        private readonly IMultiEngineResponseHolder _responseHolder;
        private readonly IMultiReelEngine _multiReelEngines;
        private readonly IMultiGameConfig _multiGameConfig;
        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly IReelSoundModel _soundModel;
        private readonly IMultiEngineSlotParams _multiSlotParams;
        /// <summary>
        /// Must be a valid index into every per-engine list used below; an index of 1 needs at
        /// least two entries in each.
        /// </summary>
        private readonly int _engineIndex;

        public WinLineActionType ActionType => WinLineActionType.PlayAllLinesSimultaneously;

        public Slot278FreeSpinWinLineActionProvider(IMultiEngineResponseHolder responseHolder, IMultiReelEngine multiReelEngines, IMultiGameConfig multiGameConfig,
            ISlotSceneProvider slotSceneProvider, IReelSoundModel soundModel, IMultiEngineSlotParams multiSlotParams, int engineIndex)
        {
            _responseHolder = responseHolder;
            _multiReelEngines = multiReelEngines;
            _multiGameConfig = multiGameConfig;
            _slotSceneProvider = slotSceneProvider;
            _soundModel = soundModel;
            _multiSlotParams = multiSlotParams;
            _engineIndex = engineIndex;
        }

        public AbstractIntervalAction GetAction()
        {
            // Win lines and view reels are read from the response holder at call time, so each
            // action uses the latest response.
            return new FreeSpinScaleAction(_multiReelEngines.ReelEngines[_engineIndex], _responseHolder.SubWinLines[_engineIndex],
                _responseHolder.SubViewReels[_engineIndex], _multiGameConfig.GameConfigs[_engineIndex].FreeSpinConfig,
                _soundModel.GetWinSound(), GetObjectsToScale());
        }

        private GameComponent GetObjectsToScale()
        {
            // The engine's resource convention pattern is formatted with the engine index: a
            // pattern holder_{0} with index 1 looks up holder_1.
            return _slotSceneProvider.SlotScene.FindById<GameComponent>(
                string.Format(_multiSlotParams.Params[_engineIndex].ResourceConvention.AnimIconHolderName, _engineIndex));
        }
    }
}
