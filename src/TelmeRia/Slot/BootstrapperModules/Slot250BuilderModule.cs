namespace TelmeRia.Slot.BootstrapperModules
{
    /// <summary>
    /// Provides dependencies for slot 250.
    /// </summary>
    public class Slot250BuilderModule : Slot210BuilderModule
    {
        /// <summary>
        /// Reuses the whole slot 210 setup, switching only the machine id.
        /// </summary>
        protected override int MachineId => 250;
    }
}
