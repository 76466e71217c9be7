/*
 * No data or logic is declared; only the type name distinguishes it.
 */
namespace TelmeRia.Slot.Events.FooterEvents
{
    public class LinesDecreaseMaxPressed
    {
    }
}
