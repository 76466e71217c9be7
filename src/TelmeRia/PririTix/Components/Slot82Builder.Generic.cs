/*
 * Builds the list for Slot82 and for machines whose module derives from Slot82BuilderModule,
 * starting from the common list of CommonComponentsBuilderNew.
 */
namespace TelmeRia.PririTix.Components
{
    using TelmeRia.Slot.BootstrapperModules;
    using TelmeRia.Slot.Components.StartSlot;
    using TelmeRia.Slot.Slot.Slot82;
    using EnvironmentComponents = TelmeRia.Slot.EnvironmentComponents;
    using Footer = TelmeRia.Slot.Footer;

    public class Slot82Builder<T> : CommonComponentsBuilderNew<T> where T:  Slot82BuilderModule, new()
    {
        public Slot82Builder(SlotBootstrapper bootstrapper)
            : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            this.Bootstrapper
                .RemoveComponent<EnvironmentComponents.CommonWildActivatorComponent>();

            // Puts the footer ahead of its sound component.
            this.Bootstrapper
                .MoveBefore<Footer.FooterComponent, Footer.FooterSoundComponent>();

            // The stacked animation lands between FreeDoubleXpComponent and ShowPopupV3Component.
            // The start animation lands between the action plan builder and
            // BaseGameLogicComponent.
            this.Bootstrapper
                .InsertAfter<Slot82SingleStackedAnimComponent<Slot82StackedAnimationComponent>, Shared.Slot.ExtraWinsComponents.FreeDoubleXpComponent>()
                .InsertAfter<StartSlotAnimationV3Component, EnvironmentComponents.BaseActionPlanBuilderComponent>();
        }
    }
}
