using Slots.Common;

namespace TelmeRia.Slot.Footer
{
    /// <summary>
    /// The spin-stop footer of a slot played in portrait, over the portrait footer scene.
    /// </summary>
    public class PortraitFooter : SpinStopFooter
    {
        public PortraitFooter(bool autoSpinEnabled, IEventAggregator eventAggregator)
            : base(autoSpinEnabled, eventAggregator)
        {
        }
    }
}
