/*
 * Drives the footer's main spin button, turning each click into one message: a handled SpinPressed
 * while skip mode is set, otherwise SpinPressed or StopPressed depending on the inherited _isSpin
 * flag. Skip mode is armed by ToSkip and cleared by ResetSkip or by the click that uses it.
 */
using TelmeRia.Slot.Events.FooterEvents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Footer.SpinButtons;
using TelmeRia.Slot.Footer.SpinButtons.Regular;
using Monosyne.Scene.V3;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot91
{
    internal class FooterWithSkip : SpinStopFooter
    {
        private readonly ResponseWrapper _responseWrapper;

        /// <summary>
        /// One-shot flag; ToIdleSkip and ToBusySkip change only the button's look and leave this
        /// flag untouched.
        /// </summary>
        private bool _isSkipMode;
        
        public FooterWithSkip(ResponseWrapper responseWrapper, IEventAggregator eventAggregator)
            : base(responseWrapper.AutoSpinEnabled, eventAggregator)
        {
            _responseWrapper = responseWrapper;
        }

        protected override SpinButtonView CreateAutoSpinButtonView(ContainerNode sceneObject, bool isNarrow)
        {
            var button = new Slot91AutoSpinButtonView(SpinButtonViewHelper.FindSpinButton(sceneObject), _eventAggregator,
                isNarrow);
            // The auto-spin button gets the same response wrapper this footer was built from.
            button.SetResponseWrapper(_responseWrapper);
            return button;
        }

        protected override void DoClick()
        {
            if (_isSkipMode)
            {
                // Cleared before sending, so the next click falls through to the spin or stop
                // branch.
                _isSkipMode = false;
                _eventAggregator.SendMessageAsync(new SpinPressed { Handled = true });
            }
            else if (_isSpin)
            {
                _eventAggregator.SendMessageAsync<SpinPressed>();
            }
            else
            {
                _eventAggregator.SendMessageAsync<StopPressed>();
            }
        }
        
        public void ResetSkip()
        {
            _isSkipMode = false;
        }
        
        public void ToSkip()
        {
            _isSkipMode = true;
        }

        public void ToIdleSkip()
        {
            _spinButton.ToEnabledSkip();
        }

        public void ToBusySkip()
        {
            _spinButton.ToDisabledSkip();
        }
    }
}
