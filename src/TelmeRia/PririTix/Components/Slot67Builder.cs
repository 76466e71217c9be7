/*
 * Edits the component list after the shared builder has filled it. Two default components are
 * removed and the footer is moved ahead of its sound component. A chain of slot-specific
 * components is placed after FreeDoubleXpComponent, including a BaseActionPlanBuilderComponent
 * closed over Slot67ActionPlanBuilder, which takes the place of the non-generic builder removed
 * just before.
 */
namespace TelmeRia.PririTix.Components
{
    using TelmeRia.Slot.BootstrapperModules;
    using TelmeRia.Slot.Slot.Slot67;
    using EnvironmentComponents = TelmeRia.Slot.EnvironmentComponents;
    using Footer = TelmeRia.Slot.Footer;
    using SlotCommon = TelmeRia.Slot.SlotCommon;

    public class Slot67Builder : CommonComponentsBuilderNew<Slot67BuilderModule>
    {
        public Slot67Builder(SlotBootstrapper bootstrapper)
            : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            // This must run first, because the removals and moves below name components that this
            // method never adds itself.
            base.AddComponentsInternal();

            this.Bootstrapper
                .RemoveComponent<EnvironmentComponents.CommonWildActivatorComponent>()
                .RemoveComponent<EnvironmentComponents.BaseActionPlanBuilderComponent>();

            this.Bootstrapper
                .MoveBefore<Footer.FooterComponent, Footer.FooterSoundComponent>();

            this.Bootstrapper
                .InsertAfter<Slot67BigIconAnimationComponent, Shared.Slot.ExtraWinsComponents.FreeDoubleXpComponent>()
                .InsertAfter<Slot67MultiplierComponent, Slot67BigIconAnimationComponent>()
                .InsertAfter<EnvironmentComponents.BaseActionPlanBuilderComponent<Slot67ActionPlanBuilder>, Slot67MultiplierComponent>()
                .InsertAfter<Slot67StartSlotAnimationComponent, EnvironmentComponents.BaseActionPlanBuilderComponent<Slot67ActionPlanBuilder>>()
                .MoveAfter<EnvironmentComponents.DefaultIconModelComponent, SlotCommon.AnticipatorsActivatorComponent>();
        }
    }
}
