/*
 * Base for a feature bet indicator. It keeps an enabled flag and calls OnIsEnabledChanged only on
 * real changes. It also turns button clicks into the ButtonPressed event when a subclass attaches
 * the click handler through SubscribeOnClick.
 */
using System;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

namespace TelmeRia.Slot.Components.FeatureBet
{
    public abstract class FeatureBetIndicatorBase: IFeatureBetIndicator
    {
        private bool _isEnabled;

        protected readonly ControlNode Indicator;
        protected readonly AbstractButtonNode Button;

        public event Action ButtonPressed;

        public abstract void UpdateView(int featureBetId, long featureBetValue);

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                // The flag starts false, so setting false first does nothing.
                if (_isEnabled == value) return;
                _isEnabled = value;
                OnIsEnabledChanged(_isEnabled);
            }
        }

        protected FeatureBetIndicatorBase(ControlNode indicator, AbstractButtonNode button)
        {
            Indicator = indicator;
            Button = button;
        }

        /// <summary>
        /// Calling this with true twice attaches the handler twice, and each click then raises
        /// ButtonPressed twice.
        /// </summary>
        protected void SubscribeOnClick(bool value)
        {
            if (value)
            {
                Button.Clicked += OnButtonPressed;
            }
            else
            {
                Button.Clicked -= OnButtonPressed;
            }
        }

        protected abstract void OnIsEnabledChanged(bool value);

        protected void OnButtonPressed()
        {
            // Nothing happens when no handler is attached.
            ButtonPressed?.Invoke();
        }
    }
}
