/*
 * Shows the scatter wheel popup and turns a button press and a later result into a spin and stop
 * of the wheel. After InitializeComponents looks up the scene nodes, Init must be called to build
 * the wheel controller and hook the sector and button events. WaitForResultAsync then starts the
 * music and stars and returns a task that the spin button completes. Once the caller knows the
 * winning sector, ShowResultAsync stops the wheel on it, waits out the deceleration, then plays
 * the win, voice and hide states.
 */
using System;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.Popups;
using TelmeRia.Slot.SlotCommon.Slot106;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V2.Widgets;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot106.Scatter.Popup
{
    [SlotResource("slot/popups/scatter/scene.object")]
    class Slot106ScatterPopup : PopupV3Layout<Monosyne.Unit>
    {
        private const int WheelAccelerationTime = 2500;
        private const int WheelDecelerationTime = 5000;
        private const int WheelFrequency = 1;

        /// <summary>
        /// Created by WaitForResultAsync; the button only acts while this source exists and is not
        /// yet completed.
        /// </summary>
        private TaskCompletionSource<int> _buttonTaskSource;
        private RobinHoodWheelController _wheelController;

        private int _sectors;
        private int _offset;

        private ButtonNode _spinButton;
        private ControlNode _wheelBg;
        private ControlNode _buttonBg;
        private ControlNode _wheel;
        private ControlNode _music;
        private ControlNode _voice;
        private ControlNode _click0;
        private ControlNode _click1;
        private ControlNode _stars;
        private ControlNode _glow;
        private ControlNode _winSound;

        public Slot106ScatterPopup(ContainerNode node) :
            base(node)
        {
        }

        /// <summary>
        /// Uses _wheel and _spinButton, so it has to follow InitializeComponents.
        /// </summary>
        public void Init(int sectorsCount, int offset)
        {
            _sectors = sectorsCount;
            _offset = offset;
            _wheelController = new RobinHoodWheelController(_wheel, _sectors, _offset);
            _wheelController.SectorChanged += OnSectorChanged;
            _spinButton.Clicked += OnSpinButtonClicked;
        }

        private void OnSectorChanged(int sector)
        {
            // Alternates between two click nodes by sector parity, so neighbouring sectors use
            // different nodes.
            var sec = IsEvenSector(sector) ? _click0 : _click1;
            sec.PostStateMachineEvent("default");
            sec.PostStateMachineEvent("click");
        }

        private void OnSpinButtonClicked()
        {
            if (_buttonTaskSource != null && !_buttonTaskSource.Task.IsCompleted)
            {
                // Always completes with 0. The handler then detaches, so later presses do nothing,
                // and the wheel starts accelerating.
                _buttonTaskSource.SetResult(0);
                _spinButton.Clicked -= OnSpinButtonClicked;
                _spinButton.PostStateMachineEvent("press");
                _glow.PostStateMachineEvent("show");
                _wheelController.Start(WheelAccelerationTime, 1);
            }
        }

        public Task<int> WaitForResultAsync()
        {
            _music.PostStateMachineEvent("play_music");
            _stars.PostStateMachineEvent("show");
            return (_buttonTaskSource = new TaskCompletionSource<int>()).Task;
        }

        public async Task ShowResultAsync(int index, bool isBonus)
        {
            // Converts the server index to a wheel sector counted the other way. With 8 sectors,
            // index 3 becomes 5, and index 0 becomes 8, which the modulo wraps to 0.
            var inverseIndex = _sectors - index;
            _wheelController.Stop(inverseIndex % _sectors, WheelDecelerationTime, out var time);
            // Stop reports how long the deceleration will take, and the win sequence waits for
            // that long.
            await GameTimer.Wait(time);

            _winSound.PostStateMachineEvent("play");
            // Waits for the win state on the button background before the voice and hide events.
            await _buttonBg.PostStateMachineEventAsync("win");
            // The voice line depends on whether the chosen result is a bonus.
            _voice.PostStateMachineEvent(isBonus ? "bullseye_bonus" : "free_spins");
            _buttonBg.PostStateMachineEvent("hide");
            _wheelBg.PostStateMachineEvent("hide");
            _spinButton.PostStateMachineEvent("hide");
            await _wheel.PostStateMachineEventAsync("hide");
        }

        private bool IsEvenSector(int sectorId)
        {
            return sectorId % 2 == 0;
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            _spinButton = _sceneObject.FindById<ButtonNode>("btn_spin");
            _buttonBg = _sceneObject.FindById<ControlNode>("btn_bg");
            _wheelBg = _sceneObject.FindById<ControlNode>("wheel_bg");
            _wheel = _sceneObject.FindById<ControlNode>("wheel");
            _music = _sceneObject.FindById<ControlNode>("music");
            _voice = _sceneObject.FindById<ControlNode>("voices");
            _click0 = _sceneObject.FindById<ControlNode>("click_sound");
            _click1 = _sceneObject.FindById<ControlNode>("click_sound2");
            _stars = _sceneObject.FindById<ControlNode>("stars");
            _glow = _sceneObject.FindById<ControlNode>("glow");
            _winSound = _sceneObject.FindById<ControlNode>("win_sound");
        }
    }
}
