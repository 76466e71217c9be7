/*
 * Adds the Slot80 feature, animation and sound components to the state-machine base list around
 * two anchors, FooterComponent and FreeDoubleXpComponent. Before that, the wild activator is
 * removed and the footer is put ahead of its sound component. Last, the non-generic action plan
 * builder is swapped for one closed over Slot80ActionPlanBuilder.
 */
namespace TelmeRia.PririTix.Components
{
    using TelmeRia.Slot.BootstrapperModules;
    using TelmeRia.Slot.Components;
    using TelmeRia.Slot.Components.StartSlot;
    using TelmeRia.Slot.Slot.Slot80;
    using TelmeRia.Shared.PririTix.Components;
    using EnvironmentComponents = TelmeRia.Slot.EnvironmentComponents;
    using Footer = TelmeRia.Slot.Footer;

    public class Slot80Builder : CommonGameStateMachineBuilderNew<Slot80BuilderModule>
    {
        public Slot80Builder(SlotBootstrapper bootstrapper)
        : base(bootstrapper)
    {
    }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            this.Bootstrapper
                .RemoveComponent<EnvironmentComponents.CommonWildActivatorComponent>();

            this.Bootstrapper
                .MoveBefore<Footer.FooterComponent, Footer.FooterSoundComponent>();

            this.Bootstrapper
                .InsertAfter<Slot80MonkeyMultipliersAnimationComponent, Footer.FooterComponent>()
                .InsertAfter<Slot80SurpriseCorillaWildsAnimationComponent, Footer.FooterComponent>()
                .InsertAfter<Slot80SillyMonkeySpinsAnimationComponent, Footer.FooterComponent>()
                .InsertAfter<Slot80FeaturesComponent, Footer.FooterComponent>()
                .InsertAfter<RandomMultiplierPromoComponent, Footer.FooterComponent>()
                .InsertAfter<StartSlotAnimationV3Component, EnvironmentComponents.BaseActionPlanBuilderComponent>()
                .InsertAfter<Slot80FreeSpinsBgSoundComponent, Shared.Slot.ExtraWinsComponents.FreeDoubleXpComponent>()
                .InsertAfter<Slot80BananaPeelSpinsAnimationComponent, Shared.Slot.ExtraWinsComponents.FreeDoubleXpComponent>()
                .InsertAfter<Slot80ScatterGameSelectorComponent, Shared.Slot.ExtraWinsComponents.FreeDoubleXpComponent>()
                .InsertAfter<Slot80IconComparerComponent, Shared.Slot.ExtraWinsComponents.FreeDoubleXpComponent>();

            this.Bootstrapper
                .ReplaceComponent<EnvironmentComponents.BaseActionPlanBuilderComponent, EnvironmentComponents.BaseActionPlanBuilderComponent<Slot80ActionPlanBuilder>>();
        }
    }
}
