/*
 * Builds on Slot137Builder closed over Slot149BuilderModule. After running its component
 * registration, it appends one Slot149 additional-free-spins background component.
 */
using Autofac;
using TelmeRia.Shared.PririTix.Components;
using BuilderModules = TelmeRia.Slot.BootstrapperModules;

namespace TelmeRia.PririTix.Components
{
    public class Slot149Builder : Slot137Builder<BuilderModules.Slot149BuilderModule>
    {
        public Slot149Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            Bootstrapper.AddComponent<Slot.Slot.Slot149.Animations.Slot149AdditionalFreeSpinsBgComponent>();
        }
    }
}
