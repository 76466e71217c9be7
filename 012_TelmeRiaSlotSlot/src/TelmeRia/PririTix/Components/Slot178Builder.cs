using TelmeRia.Slot.BootstrapperModules;

namespace TelmeRia.PririTix.Components
{
    /// <summary>
    /// Closes the generic Slot178Builder over Slot178BuilderModule; all setup comes from that base.
    /// </summary>
    public class Slot178Builder: Slot178Builder<Slot178BuilderModule>
    {
        public Slot178Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }
    }
}
