/*
 * Empty event class whose type alone signals the market popup opening.
 */
namespace TelmeRia.Slot.Slot.Slot199
{
    public class MarketPopupOpenedEvent
    {
    }
}
