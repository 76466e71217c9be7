/*
 * Empty marker message whose handler opens the board game.
 */
namespace TelmeRia.Slot.Slot.Slot200.Monopoly
{
    public class MonopolyStartEvent
    {
    }
}
