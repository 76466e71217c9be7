/*
 * Connects the mega symbol feature to the game flow. It starts the controller's initialization
 * once, when the game enters its init state. As a runner, it finishes an active feature in a fixed
 * order: it removes replaced icons, plays the multiplier, switches the background back to the base
 * game and stops the feature sound.
 */
using System;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot272.MegaSymbol.BackgroundChanger;
using TelmeRia.Slot.Slot.Slot272.MegaSymbol.Controller;
using TelmeRia.Slot.Slot.Slot272.MegaSymbol.Sound;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot272.MegaSymbol
{
    internal class Slot272MegaSymbolComponent : SlotComponent, IRunnerComponent
    {
        private readonly IStageHolder _stageHolder;
        private readonly IGameStateMachine<SpinResponse> _stateMachine;
        private readonly ISlot272MegaSymbolController _megaSymbolController;
        private readonly Slot272MegaSymbolBackgroundChanger _backgroundChanger;
        private readonly Slot272MegaSymbolSoundProvider _soundProvider;

        public Slot272MegaSymbolComponent(IStageHolder stageHolder,
            IGameStateMachine<SpinResponse> stateMachine, ISlot272MegaSymbolController megaSymbolController,
            Slot272MegaSymbolBackgroundChanger backgroundChanger, Slot272MegaSymbolSoundProvider soundProvider)
        {
            _stageHolder = stageHolder;
            _stateMachine = stateMachine;
            _megaSymbolController = megaSymbolController;
            _backgroundChanger = backgroundChanger;
            _soundProvider = soundProvider;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _stateMachine.GetInitGame().Entered += OnInitialize;
        }

        private async void OnInitialize()
        {
            // Unsubscribes before awaiting, so a later re-entry of the init state does not
            // initialize again.
            _stateMachine.GetInitGame().Entered -= OnInitialize;
            await _megaSymbolController.InitializeAsync(_stageHolder.CurrentStage.StageCancellationToken);
        }

        public async void Run(Awaiter<bool> awaiter)
        {
            // Returning before AddRef leaves the awaiter untouched when the feature is off.
            if (!_megaSymbolController.IsFeatureActive())
                return;

            // AddRef holds the runner until Release; the cancellation return below also calls
            // Release.
            awaiter.AddRef();
            _megaSymbolController.RemoveReplacedIcons();
            var token = _stageHolder.CurrentStage.StageCancellationToken;
            if (token.IsCancellationRequested)
            {
                awaiter.Release();
                return;
            }

            try
            {
                await _megaSymbolController.PlayMultiplierAsync(token);
                // These checks stop the sequence as soon as the stage is cancelled; the catch
                // below absorbs that, so Release still runs.
                token.ThrowIfCancellationRequested();
                await _backgroundChanger.ChangeToBaseGameAsync(token);
                token.ThrowIfCancellationRequested();
                // Reached only when neither step was cancelled.
                _soundProvider.StopMegaSymbolBgSound();
            }
            catch (OperationCanceledException){}
            awaiter.Release();
        }
    }
}
