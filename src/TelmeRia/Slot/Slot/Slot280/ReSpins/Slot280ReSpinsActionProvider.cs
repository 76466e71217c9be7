/*
 * Builds the reel-spin, reel-stop and win-line animations for the re-spin feature and runs them on
 * the frame pulse, either across every reel engine at once or on a single engine chosen by index.
 * Each private builder takes an engine index and pulls that engine's reels, game config, line
 * model, line renderers and server sub-results from the injected multi-engine holders, so the
 * index must be valid in all of them. The public async methods pick one builder and return a task
 * for the resulting action, which the token can cancel.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.MultiEngine;
using JetBrains.Annotations;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot280.ReSpins {
    [UsedImplicitly]
    internal class Slot280ReSpinsActionProvider {
        private readonly IFramePulse _framePulse;
        private readonly IMultiReelEngine _multiReelEngine;
        private readonly IMultiEngineResponseHolder _responseHolder;
        private readonly IReelSoundModel _soundModel;
        private readonly IMultiGameConfig _multiGameConfig;
        private readonly IMultiEngineSlotParams _multiEngineSlotParams;
        private readonly IMultiEngineReelsLinesObject _multiEngineReelsLinesObject;

        public Slot280ReSpinsActionProvider(
            IFramePulse framePulse,
            IMultiReelEngine multiReelEngine,
            IMultiEngineResponseHolder responseHolder,
            IReelSoundModel soundModel,
            IMultiGameConfig multiGameConfig,
            IMultiEngineSlotParams multiEngineSlotParams,
            IMultiEngineReelsLinesObject multiEngineReelsLinesObject) {
            _framePulse = framePulse;
            _multiReelEngine = multiReelEngine;
            _responseHolder = responseHolder;
            _soundModel = soundModel;
            _multiGameConfig = multiGameConfig;
            _multiEngineSlotParams = multiEngineSlotParams;
            _multiEngineReelsLinesObject = multiEngineReelsLinesObject;
        }

        /// <summary>
        /// Plays the reel stop sound, then stops each reel on the symbols the response holder keeps
        /// for this engine and reel, waiting for that reel before the slot-wide wait and the sound
        /// fade. The holder's SubViewReels must already hold this engine's result when the stop is
        /// built and run.
        /// </summary>
        private AbstractIntervalAction GetStopAction(int engineIndex) =>
            new SlotStopActionBuilder(_multiReelEngine.ReelEngines[engineIndex], _soundModel)
                .AddReelStopSound()
                .AddReelStopAction(
                    (rb, reelIndex) => rb.AddReelStop(_responseHolder.SubViewReels[engineIndex][reelIndex])
                        .AddWaitReelStop())
                .AddWaitSlotStop()
                .AddFadeSlotStopSound()
                .Build();

        private AbstractIntervalAction GetStartSpinAction(int engineIndex) =>
            new StartSpinAction(
                _multiReelEngine.ReelEngines[engineIndex],
                null,
                _multiGameConfig.GameConfigs[engineIndex].AnticipationConfig,
                _multiEngineReelsLinesObject.MultiLinesRenderObjects[engineIndex],
                _soundModel.GetStartSpinSound(),
                _multiGameConfig.GameConfigs[engineIndex].RegularSpinConfig);

        /// <summary>
        /// Shows this engine's winning lines with the free-spin config and win sound, then clears
        /// the same line renderer in sequence, so the lines are removed once they have been shown.
        /// </summary>
        private AbstractIntervalAction GetWinLineAction(int engineIndex) =>
            new SequenceInterval(
                new FreeSpinLineAction(
                    _multiReelEngine.ReelEngines[engineIndex],
                    _responseHolder.SubWinLines[engineIndex],
                    _multiEngineSlotParams.MultiLineModels[engineIndex],
                    _multiEngineReelsLinesObject.MultiLinesRenderObjects[engineIndex],
                    _multiGameConfig.GameConfigs[engineIndex].FreeSpinConfig,
                    _soundModel.GetWinSound()),
                new ClearLinesAction(_multiEngineReelsLinesObject.MultiLinesRenderObjects[engineIndex])
            );

        /// <summary>
        /// Turns a per-engine builder into one parallel action over the reel engine list, so the
        /// returned task follows the combined action; PlayWinLinesAsync, SpinAsync and StopAsync
        /// all go through here.
        /// </summary>
        private Task ExecuteActionAsync(
            Func<int, AbstractIntervalAction> actionFunc,
            CancellationToken token) {
            var action = MultiEngineUtils.CreateAllEnginesParallelAction(_multiReelEngine.ReelEngines, actionFunc);
            return _framePulse.StartActionAsync(action, token);
        }

        public Task PlayWinLinesAsync(CancellationToken token) =>
            ExecuteActionAsync(i => GetWinLineAction(i), token);

        public Task SpinAsync(CancellationToken token) =>
            ExecuteActionAsync(i => GetStartSpinAction(i), token);

        public Task StopAsync(CancellationToken token) =>
            ExecuteActionAsync(i => GetStopAction(i), token);

        /// <summary>
        /// Starts a spin on one engine only, so callers can spin engines one by one instead of all
        /// together through SpinAsync.
        /// </summary>
        public Task SpinEngineAsync(int engineIndex, CancellationToken token) {
            var action = GetStartSpinAction(engineIndex);
            return _framePulse.StartActionAsync(action, token);
        }

        /// <summary>
        /// Stops one engine only, using the same per-reel stop sequence that StopAsync runs on
        /// every engine.
        /// </summary>
        public Task StopEngineAsync(int engineIndex, CancellationToken token) {
            var action = GetStopAction(engineIndex);
            return _framePulse.StartActionAsync(action, token);
        }
    }
}
