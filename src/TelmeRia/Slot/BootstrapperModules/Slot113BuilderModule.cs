/*
 * Autofac module that sets up the container for slot machine 113 on top of the registrations from
 * DynamicGameStateMachineBuilderModule. It loads the machine's custom config, puts slot-specific
 * components in place of shared base types, and registers the UI and common components that have
 * no service mapping. Every registration uses InstancePerLifetimeScope, so all components resolved
 * within one scope share a single instance of each service.
 */
using Autofac;
using Autofac.Core;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.Components.DrawOrder;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Shared.Slot.SlotParams;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.ReferenceAnticipators;
using TelmeRia.Slot.Slot.Slot113;
using TelmeRia.Slot.Slot.Slot94;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot113BuilderModule : DynamicGameStateMachineBuilderModule
    {
        /// <summary>
        /// Passed to ISlotConfigManager.LoadCustomConfig so that the Slot113Config registration
        /// loads the config for this machine. The load runs on the first resolve in each lifetime
        /// scope.
        /// </summary>
        private const int MachineId = 113;
        
        protected override void Load(ContainerBuilder builder)
        {
            // The base registrations run first. Autofac resolves the most recent registration of a
            // service, so the mappings below take precedence over any default the base module
            // registers for the same service.
            base.Load(builder);
            
            //System
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot113Config>(MachineId))
                .InstancePerLifetimeScope();
            
            // With As<...> the component is exposed only as the listed service, so a request for
            // the concrete Slot113SlotParams type would not be satisfied by this registration.
            builder.RegisterType<Slot113SlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<Slot113ActionPlanBuilderComponent>().As<BaseActionPlanBuilderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<CustomAutoSpinsListener>().As<SpinGameLogicComponentListener>().InstancePerLifetimeScope();
            builder.RegisterType<ReferenceAnticipatorsActivatorComponent>().As<AnticipatorsActivatorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SymbolIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            
            //UI
            builder.RegisterType<Slot113StartBonusComponent>().As<StartBonusComponent>().InstancePerLifetimeScope();
            // Consumers that ask for FooterEventSenderComponent get the slot-specific subclass,
            // because it is registered under that base type.
            builder.RegisterType<Slot113FooterEventSenderComponent>().As<FooterEventSenderComponent>().InstancePerLifetimeScope();
            // These registrations have no As<...>, so each type is resolvable only by its own
            // concrete type.
            builder.RegisterType<PopupEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot113DoorOpenerComponent>().InstancePerLifetimeScope();
            
            //Common
            builder.RegisterType<Slot113JackpotPanelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot113RandomMultiplierComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot113RandomMultiplierComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot113RandomWildComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot113WildReelComponent>().InstancePerLifetimeScope();
            // The qualified name picks the Slot94 activator. TypedParameter.From(1) fills the
            // constructor's int parameter with 1, and every other parameter comes from the
            // container.
            builder.RegisterType<Slot.Slot94.AnticipatorIconActivatorComponent>().InstancePerLifetimeScope().WithParameter(TypedParameter.From(1));
            // The lambda builds the component directly and passes it the static icon set from
            // Slot113Helper.JackpotIcons instead of resolving constructor arguments.
            builder.Register(c => new Slot113AnticipatorIconComponent(Slot113Helper.JackpotIcons)).InstancePerLifetimeScope();
            builder.RegisterType<Slot113AutoSpinSoundComponent>().InstancePerLifetimeScope();
            // The constructor flag is fixed to true for this machine.
            builder.Register(c => new ReelEngineComponent(true)).InstancePerLifetimeScope();
            builder.RegisterType<GameConfigIconEnumeratorComponent>().As<IconEnumeratorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<FooterWithTotalWinComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            // AsSelf adds a second service to the same registration, so resolving
            // GameFeatureManager or StaticLinesBetManager in one scope returns the same instance.
            builder.RegisterType<StaticLinesBetManager>().As<GameFeatureManager>().InstancePerLifetimeScope().AsSelf();
            // The popup is created with the fixed key "start". The Slot114 module passes "default"
            // to the same constructor.
            builder.Register(c => new StartSlotPopupComponent("start")).InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<Components.SlotCenteringComponent>().InstancePerLifetimeScope();
        }
    }
}
