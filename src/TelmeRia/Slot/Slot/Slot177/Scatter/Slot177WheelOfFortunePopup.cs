/*
 * Presents the scatter wheel of fortune as a popup with 16 sectors. InitializeComponents looks up
 * the scene nodes, and InitSectors (which needs _sectors) labels each sector from a multiplier
 * array. The start button re-raises StartButtonClicked. StartRotateAsync disables the button,
 * starts the spin effect and the wheel controller, then waits an extra second. StopRotateAsync
 * stops the wheel on the sector chosen by the server response, waits for the stop, plays the win
 * effects and hides the popup. The controller's tick and stop events drive the click sound and end
 * the spin effect.
 */
namespace TelmeRia.Slot.Slot.Slot177.Scatter
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using ZALVETIA.Common.UI.UserInterface.Popups;
    using SlotCommon.Slot106;
    using Core.ReelNetAPI;
    using TelmeRia.Slot.Slot.Slot134.Scatter;
    using Monosyne;
    using Monosyne.Components;
    using Monosyne.Ext;
    using Monosyne.Scene.V3;
    using Monosyne.Scene.V3.Widgets;
    using TelmeRia.Shared;
    using Minigame.MiniGame166;
    using Slots.Common.Utils;
    using Slots.Common.StagesBase;
    using Slots.Common.Scene.Resources.Slot;

    [SlotResource("slot/popups/scatter/scene.object")]
    internal class Slot177WheelOfFortunePopup : PopupV3Layout<Unit>, IWheelOfFortunePopup
    {
        private const int SectorDrawOrder = 20;
        private const int WheelAcceleration = 100;
        private const int WheelStopDuration = 3000;
        private const int WheelRotateAdditionalDuration = 1000;
        private RobinHoodWheelController _wheelController;
        private AbstractNode _wheel;
        private ControlNode _winSound;
        private ControlNode _winSparkle;
        private ControlNode _clickSound;
        private ControlNode _spinEffect;
        private BitmapTextNode _jackpotValue;
        private ButtonNode _startButton;
        private System.Collections.Generic.List<ControlNode> _sectors;

        public event Action StartButtonClicked;

        public Slot177WheelOfFortunePopup(ContainerNode node)
            : base(node)
        {}

        public void InitSectors(long totalBet, float[] multipliers)
        {
            // Multipliers beyond the number of sectors found in the scene are dropped.
            if (multipliers.Length > _sectors.Count)
                multipliers = multipliers.Take(_sectors.Count).ToArray();

            // Sector states are derived from the raw multipliers, not from the bet-scaled prizes.
            var stateProvider = new Slot177WheelStateProvider(multipliers.Select(i => (double)i));

            for (var i = 0; i < multipliers.Length; i++)
            {
                // The multiplier is truncated to a whole number before scaling, so 3.0 with a
                // total bet of 50 gives 150.
                var prize = (long)multipliers[i] * totalBet;

                var sectorState = stateProvider.GetState(i);
                var sector = _sectors[i];
                sector.PostStateMachineEvent(sectorState);

                // A coin sector shows its shortened prize in the child "value_N", where N is the
                // coin tier from 0 to 2.
                if (stateProvider.IsCoinsWin(i))
                {
                    var coinsStateIndex = stateProvider.GetCoinsIndex(i);
                    var sceneId = $"value_{coinsStateIndex}";
                    var coinsText = sector.FindById<BitmapTextNode>(sceneId);

                    coinsText.TextRenderer.Text = prize.ToShortenedStringEx();
                    continue;
                }

                // Sectors that are not coin sectors are raised to draw order 20.
                sector.DrawOrder = SectorDrawOrder;

                if (sectorState == "platinum")
                {
                    // Platinum sectors carry negative multipliers, so the absolute value is shown;
                    // a multiplier of -5 with a bet of 100 displays as 500.
                    var absolutePrize = Math.Abs(prize);
                    _jackpotValue.TextRenderer.Text = absolutePrize.ToCommaSeparatedString();
                }
            }
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            CreateWheelController();
            _startButton.Clicked += () => StartButtonClicked?.Invoke();
        }

        private void CreateWheelController()
        {
            // The controller is created for 16 sectors, which matches the modulo in
            // StopRotateAsync.
            _wheelController = new RobinHoodWheelController(_wheel, 16);
            _wheelController.SectorChanged += OnWheelSectorChanged;
            _wheelController.WheelStopped += OnWheelStopped;
        }

        public Task ShowAsync()
        {
            // Showing needs no work here, so the task completes at once.
            return Task.CompletedTask;
        }

        public async Task<int> StartRotateAsync()
        {
            await RotateAsync();
            _wheelController.Start(WheelAcceleration, 1);

            await GameTimer.Wait(WheelRotateAdditionalDuration, FramePulse, _cancelationToken);
            // The returned sector index is always 0; the real stop sector comes later from the
            // response.
            return 0;
        }

        public async Task StopRotateAsync(ScatterResponse response)
        {
            // Choose is mirrored onto the wheel: 0 stays 0 and 3 becomes 13.
            var sector = (16 - response.Choose) % 16;
            // The controller reports how long the stop takes, and the popup waits exactly that
            // long before showing the win.
            _wheelController.Stop(sector, WheelStopDuration, out var timeInMs);
            await GameTimer.Wait(timeInMs, FramePulse, _cancelationToken);
            await WinAsync();
            await HideAsync();
        }

        private void OnWheelSectorChanged(int sector)
        {
            PlayTickSound();
        }

        private void OnWheelStopped()
        {
            StopRotation();
        }

        protected override void Dispose(bool disposing)
        {
            _wheelController.Dispose();
            base.Dispose(disposing);
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            _wheel = _sceneObject.FindById<AbstractNode>("wheel");
            _winSound = _sceneObject.FindById<ControlNode>("win_sound");
            _winSparkle = _sceneObject.FindById<ControlNode>("win_sparkle");
            _clickSound = _sceneObject.FindById<ControlNode>("click_sound");
            _spinEffect = _sceneObject.FindById<ControlNode>("spin_effect");
            _jackpotValue = _sceneObject.FindById<BitmapTextNode>("jp_value");
            _startButton = _sceneObject.FindById<ButtonNode>("start_button");
            _sectors = _sceneObject.FindAllByPattern<ControlNode>("sector_{0}");
        }

        private void PlayTickSound()
        {
            // Resetting to "default" before "play" lets consecutive ticks restart the click sound.
            _clickSound.PostStateMachineEvent("default");
            _clickSound.PostStateMachineEvent("play");
        }

        private async Task RotateAsync()
        {
            await _startButton.PostStateMachineEventAsync("dis");

            _spinEffect.PostStateMachineEvent("anim");
        }

        private void StopRotation()
        {
            _spinEffect.PostStateMachineEvent("default");
        }

        private Task WinAsync()
        {
            _winSound.PostStateMachineEvent("play");
            // Only the sparkle is awaited; the win sound runs on its own.
            return _winSparkle.PostStateMachineEventAsync("play");
        }

        private Task HideAsync()
        {
            return _sceneObject.PostStateMachineEventAsync("hide");
        }
    }
}
