/*
 * Extends the Slot137 builder for Slot204. After the inherited setup it adds overlay, giant and
 * dimmed sticky-icon components and swaps the Slot137 jackpot tooltip for the Slot204 one. It then
 * moves both new sticky components ahead of Slot137StickyIconComponent.
 */
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot137.Jackpot;
using TelmeRia.Slot.Slot.Slot204.Icon;
using TelmeRia.Slot.Slot.Slot204.Icon.Sticky;
using TelmeRia.Slot.Slot.Slot204.Icon.Sticky.Control;
using TelmeRia.Slot.Slot.Slot204.Jackpot;

namespace TelmeRia.PririTix.Components
{
    public class Slot204Builder : Slot137Builder<Slot204BuilderModule>
    {
        public Slot204Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {

        }

        protected override void AddComponentsInternal()
        {
            // Runs first so the edits below work on the Slot137 component set, including the
            // tooltip being replaced and the sticky component used as an anchor.
            base.AddComponentsInternal();

            Bootstrapper
                .AddComponent<Slot204OverlayStickyIconComponent<Slot204RegularStickyIconControl>>()
                .AddComponent<Slot204GiantStickyIconComponent>()
                .AddComponent<Slot204DimmedIconsComponent>()
            ;

            Bootstrapper
                .ReplaceComponent<Slot137JackpotTooltipComponent, Slot204JackpotTooltipComponent>();

            // These moves reposition the two types added by the first chain, so they must come
            // after it.
            Bootstrapper.MoveBefore<Slot204OverlayStickyIconComponent<Slot204RegularStickyIconControl>, Slot137StickyIconComponent>();
            Bootstrapper.MoveBefore<Slot204GiantStickyIconComponent, Slot137StickyIconComponent>();
        }
    }
}
