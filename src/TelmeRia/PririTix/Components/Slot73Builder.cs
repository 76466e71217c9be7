/*
 * Edits the list built by the base builder in one chain. It drops the common wild activator and
 * puts the footer before its sound component. It then inserts Slot73BigIconsComponent after
 * FreeDoubleXpComponent, moves the action plan builder behind it and places the start animation
 * right after that.
 */
namespace TelmeRia.PririTix.Components
{
    using TelmeRia.Slot.BootstrapperModules;
    using TelmeRia.Slot.Slot.Slot73;
    using EnvironmentComponents = TelmeRia.Slot.EnvironmentComponents;
    using Footer = TelmeRia.Slot.Footer;
    using SlotCommon = TelmeRia.Slot.SlotCommon;

    public class Slot73Builder : CommonComponentsBuilderNew<Slot73BuilderModule>
    {
        public Slot73Builder(SlotBootstrapper bootstrapper)
            : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            this.Bootstrapper
                .RemoveComponent<EnvironmentComponents.CommonWildActivatorComponent>()
                .MoveBefore<Footer.FooterComponent, Footer.FooterSoundComponent>()
                .InsertAfter<Slot73BigIconsComponent, Shared.Slot.ExtraWinsComponents.FreeDoubleXpComponent>()
                .MoveAfter<EnvironmentComponents.BaseActionPlanBuilderComponent, Slot73BigIconsComponent>()
                .InsertAfter<SlotCommon.StartSlotAnimationComponent, EnvironmentComponents.BaseActionPlanBuilderComponent>();
        }
    }
}
