/*
 * Adds automatic hiding to the info tooltip. ShowTooltip opens it and starts a timer on the game's
 * frame pulse. When the timer elapses it calls the same handler as a touch release. Building the
 * hide action stops and detaches the timer, so a manual hide leaves no pending timer behind.
 */
using TelmeRia.Shared.Slot.Components.InfoTooltip;
using TelmeRia.Slot.CheatArea;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Components;

namespace TelmeRia.Slot.Slot.Slot137.Jackpot
{
    internal class Slot137InfoTooltip : InfoTooltip
    {
        private readonly int _tooltipHideTime;

        private GameTimer _hideTimer;

        public Slot137InfoTooltip(
            Game game,
            GameComponent button,
            GameComponent scene,
            AbstractCheatArea cheatArea,
            int tooltipHideTime = 10000
        ) : base(game, button, scene, cheatArea, "show", "hide")
        {
            _tooltipHideTime = tooltipHideTime;
        }

        public override void ShowTooltip()
        {
            Open();
            StartTimer();
        }

        private void StartTimer()
        {
            // The timer runs on the game's frame pulse, and _tooltipHideTime, by default 10000,
            // sets how long the tooltip stays open.
            _hideTimer = new GameTimer(_tooltipHideTime, _game.FramePulse);
            _hideTimer.Elapsed += OnTimer;
            _hideTimer.Start();
        }

        private void OnTimer()
        {
            // Passes no sender or arguments and reuses the base touch-release path to hide the
            // tooltip.
            TouchPanelOnUp(null, null);
        }

        private void StopTimer()
        {
            if (_hideTimer == null)
            {
                return;
            }

            _hideTimer.Stop();
            _hideTimer.Elapsed -= OnTimer;
            _hideTimer = null;
        }

        protected override AbstractIntervalAction GetTooltipHideAction()
        {
            // The timer is stopped before the hide action is returned, so a timed hide cannot fire
            // after the tooltip is already hiding.
            StopTimer();
            return base.GetTooltipHideAction();
        }
    }
}
