/*
 * Declares an empty nested ChangeBackground type that carries no data.
 */
using TelmeRia.Slot.Slot.Slot221;

namespace TelmeRia.Slot.Slot.Slot290
{
    public class Slot290Events
    {
        public class ChangeBackground
        {
        }
    }
}
