/*
 * Reuses the Slot190 builder with Slot239BuilderModule and then drops
 * Slot190ProgressPanelComponent, with the removal placed after the base call so it acts on the
 * list that call produced.
 */
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Slot.Slot190.ProgressPanel;

namespace TelmeRia.PririTix.Components
{
    public class Slot239Builder : Slot190Builder<Slot239BuilderModule>
    {
        public Slot239Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) { }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            Bootstrapper.RemoveComponent<Slot190ProgressPanelComponent>();
        }
    }
}
