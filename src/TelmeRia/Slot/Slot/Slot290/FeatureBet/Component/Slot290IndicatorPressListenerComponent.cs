/*
 * Forwards each press of the feature-bet indicator button to the Slot290 indicator controller,
 * which updates the feature bet. The Pressed handler is attached on Subscribe after the base call
 * and detached on Unsubscribe before it. Whether presses arrive depends on the listener being
 * started and stopped by the idle, auto-spin End and make-request components.
 */
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot290.FeatureBet;

namespace TelmeRia.Slot.Slot.Slot290.FeatureBet.Component
{
    internal class Slot290IndicatorPressListenerComponent : SlotComponent
    {
        readonly ISlot290FeatureBetIndicatorButtonListener _buttonListener;
        readonly Slot290FeatureBetIndicatorController _indicatorController;
        
        public Slot290IndicatorPressListenerComponent(ISlot290FeatureBetIndicatorButtonListener buttonListener, 
            Slot290FeatureBetIndicatorController indicatorController)
        {
            _buttonListener = buttonListener;
            _indicatorController = indicatorController;
        }
        
        public override void Subscribe()
        {
            base.Subscribe();
            _buttonListener.Pressed += OnIndicatorPressed;
        }

        public override void Unsubscribe()
        {
            _buttonListener.Pressed -= OnIndicatorPressed;
            base.Unsubscribe();
        }

        void OnIndicatorPressed()
        {
            _indicatorController.UpdateFeatureBet();
        }
    }
}
