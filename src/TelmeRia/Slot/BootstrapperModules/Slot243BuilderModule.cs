/*
 * Reuses Slot236BuilderModule's registrations, changing only the machine id to 243.
 */
using TelmeRia.Slot.SlotCommon.Slot242;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot243BuilderModule : Slot236BuilderModule
    {
        protected override int MachineId => 243;
    }
}
