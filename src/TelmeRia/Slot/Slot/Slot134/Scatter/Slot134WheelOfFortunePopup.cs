/*
 * Drives the wheel popup's scene. InitializeComponents looks up the named scene nodes, and
 * OnInitialize builds a 16-sector wheel controller on the wheel node that plays a click on every
 * sector change. The bonus calls InitSectors to write prize amounts, then ShowAsync to play the
 * opening effects, then StartRotateAsync to start spinning, and then StopRotateAsync with the
 * server response to stop on the chosen sector, play the win effects and hide. The awaited
 * animations and timer waits share _cancelationToken, and Dispose releases the controller.
 */
namespace TelmeRia.Slot.Slot.Slot134.Scatter
{
    using System;
    using System.Threading.Tasks;

    using ZALVETIA.Common.UI.UserInterface.Popups;
    using TelmeRia.Core.ReelNetAPI;
    using TelmeRia.Slot.SlotCommon.Slot106;

    using Monosyne;
    using Monosyne.Ext;
    using Monosyne.Scene.V3;

    using Slots.Common.Scene.Resources.Slot;

    [SlotResource("slot/popups/scatter/scene.object")]
    internal class Slot134WheelOfFortunePopup : PopupV3Layout<Unit>, IWheelOfFortunePopup
    {
        /// <summary>
        /// Text node ids per sector, for example "cash_x5_2" is the second sector that pays 5 times
        /// the bet.
        /// </summary>
        private const string CoinsPattern = "cash_x{0}_{1}";

        /// <summary>
        /// Requested stop time in milliseconds, passed to the controller's Stop; the actual wait
        /// uses the duration the controller reports back.
        /// </summary>
        private const int StopWheelOfFortuneDuration = 3000;
        private const int WheelAcceleration = 100;
        /// <summary>
        /// StartRotateAsync waits this many milliseconds after starting the wheel, so the wheel
        /// spins for at least this long before the bonus sends its server request.
        /// </summary>
        private const int WheelRotateAdditionalDuration = 1000;

        private ControlNode _clickSound;

        private ControlNode _winSound;
        private ControlNode _winSparkle;
        private ControlNode _wheelParticle;
        private ControlNode _reticleShow;
        private ControlNode _raysShow;
        private ControlNode _spotlight;
        private ControlNode _soundOpen;

        private ControlNode _wheel;

        private RobinHoodWheelController _wheelController;

        public Slot134WheelOfFortunePopup(ContainerNode node) : base(node)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            // Each id must exist in the scene object, since these nodes are used later without
            // null checks.
            _wheel = _sceneObject.FindById<ControlNode>("wheel");
            _clickSound = _sceneObject.FindById<ControlNode>("click_sound");

            _winSound = _sceneObject.FindById<ControlNode>("win_sound");
            _winSparkle = _sceneObject.FindById<ControlNode>("win_sparkle");
            _wheelParticle = _sceneObject.FindById<ControlNode>("wheel_particle");
            _reticleShow = _sceneObject.FindById<ControlNode>("reticle_show");
            _spotlight = _sceneObject.FindById<ControlNode>("spotlight");
            _raysShow = _sceneObject.FindById<ControlNode>("rays_show");
            _soundOpen = _sceneObject.FindById<ControlNode>("sound_open");
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // CreateWheelController reads _wheel, so it depends on InitializeComponents having
            // already set it.
            CreateWheelController();
        }

        private void CreateWheelController()
        {
            // 16 sectors at 22.5 degrees each; 11.25 is half a sector.
            const float transitionAngle = 11.25f;

            _wheelController = new RobinHoodWheelController(_wheel, 16, transitionAngle);
            _wheelController.SectorChanged += OnWheelSectorChanged;
        }

        private void OnWheelSectorChanged(int sector)
        {
            _clickSound.PostStateMachineEvent("default");
            _clickSound.PostStateMachineEvent("play");
        }

        /// <summary>
        /// Multipliers are cut down to whole numbers, so 2.5 pays as 2 times the bet. Every
        /// numbered field for a multiplier is filled until an id is missing.
        /// </summary>
        public void InitSectors(long totalBet, float[] multipliers)
        {
            foreach (var multiplier in multipliers)
            {
                var intMultiplier = (int)multiplier;
                var i = 1;
                while (true)
                {
                    // Example: multiplier 5 and total bet 200 look up cash_x5_1, cash_x5_2 and so
                    // on, setting each one found to 1000 with comma separators.
                    var textField = _sceneObject.FindById<BitmapTextNode>(string.Format(CoinsPattern, intMultiplier, i));
                    if (textField == null)
                    {
                        break;
                    }

                    // The bet is a long, so the product is computed as a long.
                    textField.TextRenderer.Text = (totalBet * intMultiplier).ToCommaSeparatedString();

                    ++i;
                }
            }
        }

        public Task ShowAsync()
        {
            _raysShow.PostStateMachineEvent("show");
            _reticleShow.PostStateMachineEvent("show");
            _spotlight.PostStateMachineEvent("show");
            _soundOpen.PostStateMachineEvent("play");
            // Only the wheel's show is awaited; the rays, reticle, spotlight and sound are started
            // without waiting for them.
            return _wheel.PostStateMachineEventAsync("show", _cancelationToken);
        }

        public async Task<int> StartRotateAsync()
        {
            await _wheelParticle.PostStateMachineEventAsync("show", _cancelationToken);
            if (!_cancelationToken.IsCancellationRequested)
            {
                _wheelController.Start(WheelAcceleration, 1);
            }

            await GameTimer.Wait(WheelRotateAdditionalDuration, token: _cancelationToken);

            // Always returns 0; the server picks the sector, not the client.
            return 0;
        }

        public async Task StopRotateAsync(ScatterResponse response)
        {
            // When cancellation is already requested, the wheel is neither stopped nor hidden
            // here, but the bonus's Run still closes the popup after this returns.
            if (_cancelationToken.IsCancellationRequested)
            {
                return;
            }

            // Maps the server choice onto the wheel's opposite direction: Choose 0 gives 0, Choose
            // 3 gives 13.
            var sector = (16 - response.Choose) % 16;
            _wheelController.Stop(sector, StopWheelOfFortuneDuration, out var wheelStopperDuration);

            // Waits for the stop time reported by the controller rather than the requested 3000
            // ms.
            await GameTimer.Wait(wheelStopperDuration, token: _cancelationToken);

            _winSound.PostStateMachineEvent("play");

            await _winSparkle.PostStateMachineEventAsync("show", _cancelationToken);

            // Hiding starts only after the sparkle show completes, so the win effect plays while
            // the wheel is still visible.
            await HideAsync();
        }

        private Task HideAsync()
        {
            _reticleShow.PostStateMachineEvent("hide");
            _raysShow.PostStateMachineEvent("hide");
            _spotlight.PostStateMachineEvent("hide");

            return _wheel.PostStateMachineEventAsync("hide", _cancelationToken);
        }

        protected override void Dispose(bool disposing)
        {
            // The null check covers a popup disposed before OnInitialize created the controller;
            // the controller is released before the base disposes the layout.
            _wheelController?.Dispose();

            base.Dispose(disposing);
        }
    }
}
