/*
 * Inherits every Slot141 registration unchanged, overriding only the machine id to 157.
 */
namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot157BuilderModule : Slot141BuilderModule
    {
        protected override int MachineId => 157;
    }
}
