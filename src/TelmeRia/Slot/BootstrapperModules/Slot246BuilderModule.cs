namespace TelmeRia.Slot.BootstrapperModules
{
    /// <summary>
    /// Provides dependencies for slot 246.
    /// </summary>
    public class Slot246BuilderModule : Slot189BuilderModule
    {
        /// <summary>
        /// Reuses the whole slot 189 setup; only the id changes, which picks this machine's config.
        /// </summary>
        protected override int MachineId => 246;
    }
}
