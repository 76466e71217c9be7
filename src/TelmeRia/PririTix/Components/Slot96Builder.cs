/*
 * Builds the Slot96 component list on top of the common state-machine builder, with
 * Slot96BuilderModule as its module. It drops the common wild activator, appends seven
 * game-specific components and then reorders the footer sound against the footer.
 */
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.NoWinLineTooltips;
using TelmeRia.Slot.Slot.Slot96;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot96Builder : CommonGameStateMachineBuilderNew<Slot96BuilderModule>
    {
        public Slot96Builder(SlotBootstrapper bootstrapper)
            : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();
            this.Bootstrapper.RemoveComponent<CommonWildActivatorComponent>();
            this.Bootstrapper
                .AddComponent<DefaultIconsDrawOrderComponent>()
                .AddComponent<AlternativeFreeSpinsBgSoundComponent>()
                .AddComponent<AdditionalFreeSpinsBgComponent>()
                .AddComponent<NoWinLinesTooltipComponent>()
                .AddComponent<RandomSlotSoundsComponent>()
                .AddComponent<Slot96ExtraWinComponent>()
                .AddComponent<StartSlotPopupComponent>()
                ;
            // The move runs after the additions, so it acts on the final list rather than on the
            // one the base produced.
            this.Bootstrapper.MoveBefore<FooterComponent, FooterSoundComponent>();
        }
    }
}
