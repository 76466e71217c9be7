/*
 * A footer that adds spin buttons and free-spin counters, taken from a scene, on top of the base
 * footer. Initialize has to be called with that scene: it creates a spin button through the helper
 * and hooks it to DoClick. It also records the counter and total-win nodes found under the names
 * passed to the constructor. Each state transition calls the base and then mirrors the state on
 * every custom button.
 */
namespace TelmeRia.Slot.Footer {
    using TelmeRia.Slot.Footer.SpinButtons;
    using TelmeRia.Slot.Footer.SpinButtons.Regular;
    using TelmeRia.Slot.SlotCommon;
    using TelmeRia.Shared;
    using Monosyne.Components;
    using ReelsEngine.GameMachine;
    using ReelsEngine.V2ToV3Migration;
    using Slots.Common;
    using System.Collections.Generic;

    class FooterWithOverlayPanel : SpinStopFooter, IFooterWithTotalWin {
        private readonly List<SpinButtonView> _customSpinButtons = new List<SpinButtonView>();
        private readonly List<GameComponent> _customFreeSpinsCounters = new List<GameComponent>();
        private readonly string _freeSpinCounterName;
        private readonly string _totalWinTextName;

        /// <summary>
        /// Exposed through IFooterWithTotalWin; stays null until Initialize runs.
        /// </summary>
        public GameComponent TotalWinText { get; private set; }

        public FooterWithOverlayPanel(bool autoSpinEnabled, IEventAggregator eventAggregator, string freeSpinCounterName, string totalWinTextName) : base(autoSpinEnabled, eventAggregator) {
            _freeSpinCounterName = freeSpinCounterName;
            _totalWinTextName = totalWinTextName;
        }

        public void Initialize(GameComponent scene) {
            AddSpinButton(scene);
            AddFreeSpinsCounter(scene.FindById<GameComponent>(_freeSpinCounterName));
            AddTotalWinField(scene.FindById<GameComponent>(_totalWinTextName));
        }

        public void SetActiveFreeSpinsTexts(bool enable) {
        }

        private void AddSpinButton(GameComponent scene) {
            var spinButton = SpinButtonViewHelper.CreateSpinButtonView(scene);
            // When the helper returns no button, nothing is hooked or listed.
            if(spinButton == null) {
                return;
            }
            spinButton.Click += DoClick;
            _customSpinButtons.Add(spinButton);
        }

        private void AddTotalWinField(GameComponent totalWinText) {
            TotalWinText = totalWinText;
        }

        private void AddFreeSpinsCounter(GameComponent freeSpinsCounter) {
            _customFreeSpinsCounters.Add(freeSpinsCounter);
        }

        public override void ToIdleSpin() {
            base.ToIdleSpin();
            foreach(var spinButton in _customSpinButtons) {
                spinButton.ToEnabledSpin();
            }
        }

        public override void ToBusySpin() {
            base.ToBusySpin();
            foreach(var spinButton in _customSpinButtons) {
                spinButton.ToDisabledSpin();
            }
        }

        public override void ToIdleStop() {
            base.ToIdleStop();
            foreach(var spinButton in _customSpinButtons) {
                spinButton.ToEnabledStop();
            }
        }

        public override void ToBusyStop() {
            base.ToBusyStop();
            foreach(var spinButton in _customSpinButtons) {
                spinButton.ToDisabledStop();
            }
        }

        public override void SetFreeSpinsCounter(int counter, long totalFreeSpins, int increasingFreeSpinMultiplier = 1) {
            base.SetFreeSpinsCounter(counter, totalFreeSpins, increasingFreeSpinMultiplier);
            foreach(var freeSpinsCounter in _customFreeSpinsCounters) {
                // Only the remaining count is written; totalFreeSpins is passed to the base alone.
                freeSpinsCounter.GetFormattedTextLine().Text = counter.ToString();
            }
        }
    }
}
