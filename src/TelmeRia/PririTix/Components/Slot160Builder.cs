/*
 * Extends the Slot137 build for Slot160 with one addition: a progress panel placed right after the
 * Slot137 free-spin background.
 */
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot160;

namespace TelmeRia.PririTix.Components
{
    public class Slot160Builder : Slot137Builder<TelmeRia.Slot.BootstrapperModules.Slot160BuilderModule>
    {
        public Slot160Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            // Runs first so the free-spin background anchor exists.
            base.AddComponentsInternal();
            Bootstrapper
                .InsertAfter<Slot160ProgressPanelComponent, Slot137FreeSpinBackgroundComponent>();
        }
    }
}
