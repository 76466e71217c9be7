/*
 * Empty marker message, sent once a board game session ends, whatever the outcome.
 */
namespace TelmeRia.Slot.Slot.Slot200.Monopoly
{
    public class MonopolyEndEvent
    {
    }
}
