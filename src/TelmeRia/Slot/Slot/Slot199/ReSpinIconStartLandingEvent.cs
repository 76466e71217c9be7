/*
 * Empty event class whose type alone signals the re-spin icon landing start.
 */
namespace TelmeRia.Slot.Slot.Slot199
{
    public class ReSpinIconStartLandingEvent
    {
    }
}
