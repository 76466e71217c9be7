namespace TelmeRia.Slot.BootstrapperModules
{
    /// <summary>
    /// Defines the <see cref="Slot254BuilderModule" />
    /// </summary>
    public class Slot254BuilderModule : Slot118BuilderModule
    {
        /// <summary>
        /// Gets the SubGameId
        /// </summary>
        protected override int SubGameId => 254;
    }
}
