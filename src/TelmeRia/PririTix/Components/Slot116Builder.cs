/*
 * Reuses the whole Slot94Builder setup for Slot116's module and only adds
 * TotalWinAnimationComponent, without an anchor, once the base list is built.
 */
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot116Builder : Slot94Builder<Slot116BuilderModule>
    {
        public Slot116Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            Bootstrapper.AddComponent<TotalWinAnimationComponent>();
        }
    }
}
