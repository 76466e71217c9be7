/*
 * Assembles the component list for a slot whose Autofac module type is passed in as TModule.
 * TModule must derive from CommonGameStateMachineBuilderModule and have a parameterless
 * constructor. After the base builder runs, the wild activator is removed, the footer sound is
 * moved relative to the footer, and eight components are inserted in a fixed chain.
 */
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot100;
using TelmeRia.Slot.Slot.Slot94;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot94Builder<TModule> : CommonGameStateMachineBuilderNew<TModule>
        where TModule : CommonGameStateMachineBuilderModule, new()
    {
        public Slot94Builder(SlotBootstrapper componentCollection)
            : base(componentCollection)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();
            // Each InsertAfter names, as its second type, the first type of the call before it, so
            // the eight components form one chain anchored on PopupEventSenderComponent and the
            // calls depend on their order.
            this.Bootstrapper.RemoveComponent<CommonWildActivatorComponent>().MoveBefore<FooterComponent, FooterSoundComponent>()
                .InsertAfter<WelcomeSoundComponent, PopupEventSenderComponent>()
                .InsertAfter<DefaultIconsDrawOrderComponent, WelcomeSoundComponent>()
                .InsertAfter<AlternativeFreeSpinsBgSoundComponent, DefaultIconsDrawOrderComponent>()
                .InsertAfter<CabaretRougeStartGameRequestorComponent, AlternativeFreeSpinsBgSoundComponent>()
                .InsertAfter<AnticipatorIconActivatorComponent, CabaretRougeStartGameRequestorComponent>()
                .InsertAfter<RandomSlotSoundsComponent, AnticipatorIconActivatorComponent>()
                .InsertAfter<FreeSpinsDancersComponent, RandomSlotSoundsComponent>()
                .InsertAfter<OrdinaryDancersComponent, FreeSpinsDancersComponent>()
                ;
        }
    }
}
