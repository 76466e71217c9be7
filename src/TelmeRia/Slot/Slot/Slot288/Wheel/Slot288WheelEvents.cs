/*
 * Empty marker messages sent before and after the wheel popup runs.
 */
namespace TelmeRia.Slot.Slot.Slot288.Wheel
{
    public class Slot288WheelEvents
    {
        public class Start
        {
        }

        public class End
        {
        }
    }
}
