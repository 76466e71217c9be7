using System;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Input;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Slot.CheatArea;

namespace TelmeRia.Shared.Slot.Components.InfoTooltip
{
    /// <summary>
    /// The tooltip an info button opens: shown with the show animation, and hidden with the hide
    /// animation by the next touch release anywhere on the screen.
    /// </summary>
    public class InfoTooltip
    {
        protected readonly Game _game;
        protected readonly GameComponent _button;
        protected readonly GameComponent _tooltip;
        private readonly string _showAnimation;
        private readonly string _hideAnimation;
        private bool _isShown;

        /// <summary>
        /// Raised once the show animation has run.
        /// </summary>
        public event Action OnTooltipShowed;

        /// <summary>
        /// The cheat area is passed by every caller; nothing in the tooltip reads it.
        /// </summary>
        public InfoTooltip(Game game, GameComponent button, GameComponent tooltip, AbstractCheatArea cheatArea,
            string showAnimation, string hideAnimation)
        {
            _game = game;
            _button = button;
            _tooltip = tooltip;
            _showAnimation = showAnimation;
            _hideAnimation = hideAnimation;
        }

        public virtual void ShowTooltip()
        {
            Open();
        }

        /// <summary>
        /// Hides an open tooltip; the touch handler goes first, so a tooltip hidden while it is
        /// still coming in is not hidden twice.
        /// </summary>
        public async void HideTooltip()
        {
            if (!_isShown)
                return;
            _isShown = false;
            _game.Platform.TouchPanel.Up -= TouchPanelOnUp;
            await _game.FramePulse.StartActionAsync(GetTooltipHideAction());
            if (!_isShown)
                _tooltip.Visible = false;
        }

        /// <summary>
        /// The touch handler is attached only after the show animation, so the release of the tap
        /// that opened the tooltip does not close it.
        /// </summary>
        protected async void Open()
        {
            if (_isShown)
                return;
            _isShown = true;
            _tooltip.Visible = true;
            await _game.FramePulse.StartActionAsync(GetTooltipShowAction());
            if (!_isShown)
                return;
            _game.Platform.TouchPanel.Up += TouchPanelOnUp;
            OnTooltipShowed?.Invoke();
        }

        protected void TouchPanelOnUp(Touch touch, Touch previousTouch)
        {
            HideTooltip();
        }

        protected virtual AbstractIntervalAction GetTooltipShowAction()
        {
            return _tooltip.GetAnimation(_showAnimation);
        }

        protected virtual AbstractIntervalAction GetTooltipHideAction()
        {
            return _tooltip.GetAnimation(_hideAnimation);
        }
    }
}
