/*
 * Empty event class whose type alone requests opening the market.
 */
namespace TelmeRia.Slot.Slot.Slot199
{
    public class OpenMarketEvent
    {
    }
}
