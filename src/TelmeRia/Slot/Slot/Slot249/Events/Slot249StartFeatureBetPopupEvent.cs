/*
 * Message with no data that makes the Slot249 feature-bet component open its bet selection popup.
 */
namespace TelmeRia.Slot.Slot.Slot249.Events
{
    public class Slot249StartFeatureBetPopupEvent
    {
        public Slot249StartFeatureBetPopupEvent()
        {
        }
    }
}
