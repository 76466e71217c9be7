/*
 * Reuses Slot221BuilderModule's registrations, changing only the machine id to 244.
 */
namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot244BuilderModule : Slot221BuilderModule
    {
        protected override int MachineId => 244;
    }
}
