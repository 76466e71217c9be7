/*
 * Empty nested classes used as data-less event types.
 */
namespace TelmeRia.Slot.Slot.Slot210.Events
{
    public class Slot210Events
    {
        public class SelectedStickyWilds { }

        public class SelectedFlyingWilds { }

        public class ReSpinSoundStart { }
    }
}
