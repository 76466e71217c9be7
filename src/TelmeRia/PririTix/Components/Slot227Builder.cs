/*
 * Takes the Slot178Builder setup with Slot227BuilderModule and, after the base registration,
 * removes only Slot178StartSlotPopupsComponent from it.
 */
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Slot.Slot178.Denomination.Popup;

namespace TelmeRia.PririTix.Components
{
    public class Slot227Builder : Slot178Builder<Slot227BuilderModule>
    {
        public Slot227Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();
            Bootstrapper.RemoveComponent<Slot178StartSlotPopupsComponent>();
        }
    }
}
