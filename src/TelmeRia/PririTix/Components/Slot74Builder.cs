/*
 * Reworks the base component list in three passes: first the big-win and mega-win components are
 * removed, then the slot-specific components are inserted, then existing components are moved.
 * CommonWildActivatorComponent is kept here. It serves as an anchor first and is moved behind
 * Slot74StickyWildComponent at the end.
 */
namespace TelmeRia.PririTix.Components
{
    using TelmeRia.Slot.BootstrapperModules;
    using TelmeRia.Slot.Components.StartSlot;
    using TelmeRia.Slot.Slot.Slot74;
    using EnvironmentComponents = TelmeRia.Slot.EnvironmentComponents;
    using ExtraWinsComponents = TelmeRia.Slot.ExtraWinsComponents;
    using Footer = TelmeRia.Slot.Footer;

    public class Slot74Builder : CommonComponentsBuilderNew<Slot74BuilderModule>
    {
        public Slot74Builder(SlotBootstrapper bootstrapper)
            : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            this.Bootstrapper
                .RemoveComponent<ExtraWinsComponents.BigWinComponent>()
                .RemoveComponent<ExtraWinsComponents.MegaWinComponent>();

            this.Bootstrapper
                .InsertAfter<Slot74StickyWildComponent, EnvironmentComponents.ScaleComponent>()
                .InsertAfter<ExtraWinsComponents.CustomExtraWinComponent, EnvironmentComponents.CommonWildActivatorComponent>()
                .InsertAfter<Slot74PrincessComponent, Shared.Slot.ExtraWinsComponents.FreeDoubleXpComponent>()
                .InsertAfter<Slot74LineAnimationComponent, Slot74PrincessComponent>()
                .InsertAfter<Slot74ReSpinAnimationComponent, Slot74LineAnimationComponent>()
                .InsertAfter<StartSlotAnimationV3Component, EnvironmentComponents.BaseActionPlanBuilderComponent>();

            this.Bootstrapper
                .MoveBefore<Footer.FooterComponent, Footer.FooterSoundComponent>();

            this.Bootstrapper
                .MoveAfter<EnvironmentComponents.BaseActionPlanBuilderComponent, Slot74ReSpinAnimationComponent>()
                .MoveAfter<EnvironmentComponents.CommonWildActivatorComponent, Slot74StickyWildComponent>();
        }
    }
}
