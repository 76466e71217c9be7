/*
 * Reuses every machine 125 registration, changing only the machine id to 139.
 */
namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot139BuilderModule : Slot125BuilderModule
    {
        protected override int MachineId
        {
            get { return 139; }
        }
    }
}
