/*
 * Inherits every registration from Slot238BuilderModule, overriding only MachineId to return 265.
 */
namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot265BuilderModule : Slot238BuilderModule
    {
        protected override int MachineId
        {
            get
            {
                return 265;
            }
        }
    }
}
