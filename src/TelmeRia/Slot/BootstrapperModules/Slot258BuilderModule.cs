/*
 * Reuses the Slot211 module's registrations, changing only the machine id to 258.
 */
namespace TelmeRia.Slot.BootstrapperModules;

public class Slot258BuilderModule : Slot211BuilderModule
{
    protected override int MachineId => 258;
}
