/*
 * Empty event class whose type alone signals the market popup closing.
 */
namespace TelmeRia.Slot.Slot.Slot199
{
    public class MarketPopupClosedEvent
    {
    }
}
