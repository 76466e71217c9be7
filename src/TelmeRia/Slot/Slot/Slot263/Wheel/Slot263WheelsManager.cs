/*
 * Coordinates this slot's inner and outer wheels. Initialize must run first: it sets up both wheel
 * controllers and wraps each in a facade sharing one sector-change sound handler. It also creates
 * a DynamicWheelSector target per wheel and captures the current stage's cancellation token. The
 * Start methods set idle spins going. The Rotate methods then retarget those sectors from the
 * provider, complete the idle state, await the stops, play shadows and win animations, and raise
 * RotationFinished. Free-spin start and restore set wheels into place in instant mode.
 */
using TelmeRia.Shared.Slot.Wheel.Facade.Sound;
using TelmeRia.Shared.Slot.Wheel.Sector;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Wheel;
using Monosyne;
using Slots.Common.StagesBase;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot263.Wheel
{
    public class Slot263WheelsManager : ISlot263WheelsManager
    {
        private readonly IStageHolder _stage;
        private readonly Slot263Config _config;
        private readonly IFramePulse _framePulse;
        private readonly ISlotSceneProvider _scene;
        private readonly ISlot263WheelController _innerWheel;
        private readonly ISlot263WheelController _outerWheel;
        private readonly ISlot263WheelDataProvider _provider;
        private readonly ISlot263WheelAnimationsController _animController;

        /// <summary>
        /// Assigned in Initialize and null before it, which is why Dispose uses null-conditional
        /// calls.
        /// </summary>
        private Slot263WheelControllerFacade _innerController;
        private Slot263WheelControllerFacade _outerController;
        /// <summary>
        /// The controllers are started on these targets while idling, and SetSector later retargets
        /// them before the idle state is completed.
        /// </summary>
        private DynamicWheelSector _outerSector;
        private DynamicWheelSector _innerSector;
        /// <summary>
        /// Captured once in Initialize from the stage current at that moment; later stages are not
        /// picked up.
        /// </summary>
        private CancellationToken _token;
        private SectorChangedSoundHandler _handler;

        public event Action RotationFinished;

        public Slot263WheelsManager(ISlot263WheelAnimationsController animController,
            ISlot263WheelController innerWheel,
            ISlot263WheelController outerWheel,
            ISlot263WheelDataProvider provider,
            ISlotSceneProvider scene,
            Slot263Config config,
            IStageHolder stage,
            IFramePulse framePulse)
        {
            _scene = scene;
            _stage = stage;
            _config = config;
            _provider = provider;

            _innerWheel = innerWheel;
            _outerWheel = outerWheel;

            _framePulse = framePulse;
            _animController = animController;
        }

        public void Initialize()
        {
            _innerWheel.Initialize();
            _outerWheel.Initialize();

            var soundControl = _scene.SlotScene.FindById<Monosyne.Scene.V3.ControlNode>("spin_sound");
            // Must exist before CreateController runs below, because both facades receive this
            // handler.
            _handler = new SectorChangedSoundHandler(soundControl, "play", "stop");

            _innerController = CreateController(_innerWheel, _config.InnerWheelConfig);
            _outerController = CreateController(_outerWheel, _config.OuterWheelConfig);

            _outerSector = new DynamicWheelSector(_outerController.Sectors);
            _innerSector = new DynamicWheelSector(_innerController.Sectors);
            _token = _stage.CurrentStage.StageCancellationToken;
        }

        private Slot263WheelControllerFacade CreateController(ISlot263WheelController wheelController, Slot263WheelConfig wheelConfig)
        {
            var controller = new Slot263WheelControllerFacade(wheelController, _framePulse, _handler, wheelConfig, wheelConfig.SectorPrizes);

            controller.Initialize();
            return controller;
        }

        public void StartIdleRotating()
        {
            // Clears the instant mode set by RotateFast or a restore before the idle spin starts.
            _innerController.SetInstantMode(false);
            _outerController.SetInstantMode(false);

            _innerController.Start(_innerSector);
            _outerController.Start(_outerSector);
        }

        public void StartFreeSpinsRotating()
        {
            _innerController.SetInstantMode(false);
            _innerController.Start(_innerSector);
        }

        public void StartBaseGameRotating()
        {
            _outerController.SetInstantMode(false);
            _outerController.Start(_outerSector);
        }

        public async Task RotateBaseAsync()
        {
            // A cancelled stage makes this method return without raising RotationFinished; the
            // later checks do the same.
            if (_token.IsCancellationRequested)
            {
                return;
            }

            _animController.ShowRotateAnim();

            // Both targets are set before the idle states complete, so each wheel leaves its idle
            // loop already knowing where to stop.
            _outerSector.SetSector(_provider.OuterWheelSectorId);
            _innerSector.SetSector(_provider.InnerWheelSectorId);

            _outerController.IdleState.Complete();
            _innerController.IdleState.Complete();

            // The outer wheel's stop is awaited first, and the win shown is chosen by the
            // provider's PrizeId.
            await _outerController.WaitStopAsync();
            _animController.ShowOuterShadow();
            _animController.ShowWin(_provider.PrizeId);

            if (_token.IsCancellationRequested)
            {
                return;
            }

            // Without an inner rotation only the transition animation plays, and the inner wheel's
            // stop is not awaited.
            if (_provider.NeedToRotateInnerWheel)
            {
                await _innerController.WaitStopAsync();
                _animController.ShowInnerShadow();

                if (_token.IsCancellationRequested)
                {
                    return;
                }

                await _animController.ShowAnimAsync();
            }
            else
            {
                await _animController.ShowTransitionAnimAsync();
            }

            // Raised before the shadows are hidden and the animations stopped.
            RotationFinished?.Invoke();

            _animController.HideShadows();
            _animController.StopAnimations();
        }

        public async Task RotateFreeSpinsAsync()
        {
            if (_token.IsCancellationRequested)
            {
                return;
            }
            // Outside multiplier mode the inner wheel may still be in the instant placement from a
            // restore, so it is restarted on its target and given a GameTimer wait of 100 before
            // being retargeted.
            if (!_provider.IsOnMultiplierMode)
            {
                _innerController.SetInstantMode(false);
                _innerController.Start(_innerSector);

                await GameTimer.Wait(100, _framePulse, _token);
            }

            _innerSector.SetSector(_provider.InnerWheelSectorId);

            _innerController.IdleState.Complete();

            await _innerController.WaitStopAsync();
            _animController.ShowInnerShadow();

            if (_token.IsCancellationRequested)
            {
                return;
            }

            await _animController.ShowAnimAsync();

            RotationFinished?.Invoke();

            _animController.HideShadows();
            _animController.StopAnimations();
        }

        public async Task ShowSectorChangeAsync()
        {
            _animController.ShowChangeAnim();

            try
            {
                // Cancelling during the delay is swallowed, so the change animation simply ends
                // early.
                await GameTimer.Wait(_config.BeforeSectorChangeDelay, _framePulse, _token);
            }
            catch (OperationCanceledException)
            {
            }
        }

        public void HideRotationAnimation()
        {
            _animController.HideAnim();
        }

        public void OnFreeSpinsStart()
        {
            if (_token.IsCancellationRequested)
            {
                return;
            }

            // Only multiplier mode starts the inner wheel idling here; the outer wheel is placed
            // by RotateFast in either case.
            if (_provider.IsOnMultiplierMode)
            {
                StartFreeSpinsRotating();
            }

            RotateFast();
        }

        public void OnFreeSpinsRestore()
        {
            if (_provider.IsOnMultiplierMode)
            {
                StartFreeSpinsRotating();
            }
            else
            {
                _innerController.SetInstantMode(true);
                // The provider's inner sector id is used as an index into Sectors, so it must be
                // in range for the inner wheel.
                _innerController.Start(_innerController.Sectors[_provider.InnerWheelSectorId]);
            }

            RotateFast();
        }

        private void RotateFast()
        {
            _outerController.SetInstantMode(true);
            // Places the outer wheel on the configured multiplier sector in multiplier mode,
            // otherwise on the wild-spins sector.
            _outerController.Start(
                _outerController.Sectors[
                    _provider.IsOnMultiplierMode ? _config.MultiplierSectorId : _config.WildSpinsSectorId]);
        }

        public void Dispose()
        {
            // Null-conditional calls let Dispose run even when Initialize never did.
            _innerController?.Dispose();
            _outerController?.Dispose();
        }
    }
}
