/*
 * Reuses every Slot189BuilderModule registration, changing only the machine id to 220.
 */
namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot220BuilderModule : Slot189BuilderModule
    {
        protected override int MachineId => 220;
    }
}
