namespace TelmeRia.Slot.BootstrapperModules
{
    /// <summary>
    /// Defines the <see cref="Slot255BuilderModule" />
    /// </summary>
    public class Slot255BuilderModule : Slot221BuilderModule
    {
        /// <summary>
        /// Gets the MachineId
        /// </summary>
        protected override int MachineId => 255;
    }
}
