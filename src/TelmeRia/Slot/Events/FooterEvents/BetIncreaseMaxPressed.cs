/*
 * An empty class with no state, so every instance is interchangeable with another.
 */
namespace TelmeRia.Slot.Events.FooterEvents
{
    public class BetIncreaseMaxPressed
    {
    }
}
