/*
 * Customizes the state-machine base list. The common wild activator is removed and the footer is
 * put before its sound component. A chain of draw order, scatter game selector, respin recovery
 * popup and start game requestor components is placed after FreeDoubleXpComponent, and
 * Slot93FeatureComponent is anchored separately on ExperienceComponent.
 */
namespace TelmeRia.PririTix.Components
{
    using TelmeRia.Slot.BootstrapperModules;
    using TelmeRia.Slot.Components;
    using TelmeRia.Slot.Slot.Slot93;
    using TelmeRia.Shared.PririTix.Components;
    using EnvironmentComponents = TelmeRia.Slot.EnvironmentComponents;
    using Footer = TelmeRia.Slot.Footer;
    using SlotCommon = TelmeRia.Slot.SlotCommon;

    public class Slot93Builder : CommonGameStateMachineBuilderNew<Slot93BuilderModule>
    {
        public Slot93Builder(SlotBootstrapper bootstrapper)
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
                .InsertAfter<SlotCommon.DefaultIconsDrawOrderComponent, Shared.Slot.ExtraWinsComponents.FreeDoubleXpComponent>()
                .InsertAfter<Slot93ScatterGameSelectorComponent, SlotCommon.DefaultIconsDrawOrderComponent>()
                .InsertAfter<Slot93RespinRecoveryPopupComponent, Slot93ScatterGameSelectorComponent>()
                .InsertAfter<Slot93StartGameRequestorComponent, Slot93RespinRecoveryPopupComponent>()
                .InsertAfter<Slot93FeatureComponent, ExperienceComponent>();
        }
    }
}
