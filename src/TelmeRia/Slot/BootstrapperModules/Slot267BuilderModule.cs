/*
 * Inherits every registration from Slot252BuilderModule, overriding only MachineId to return 267.
 */
namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot267BuilderModule : Slot252BuilderModule
    {
        protected override int MachineId
        {
            get
            {
                return 267;
            }
        }
    }
}
