/*
 * Adds Slot42's Autofac registrations after those of CommonGameStateMachineBuilderModule. It
 * reuses components from other slots: the action plan builder from Slot29 and the footer from
 * Slot4. Every service here is one instance per lifetime scope.
 */
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.BootstrapperModules {
    public class Slot42BuilderModule : CommonGameStateMachineBuilderModule {
        protected override void Load(ContainerBuilder builder) {
            base.Load(builder);

            builder.Register(c => new DefaultGraphicsSlotParams {
                SceneVersion = ContentSystem.Scenes.SceneVersion.SmallSlot,
                LineCount = 4
            }).As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            // The lambda builds the component with a fixed Size(3, 3) when a lifetime scope first
            // asks for BaseActionPlanBuilderComponent.
            builder.Register(c => new Slot.Slot29.SuperStackVideoActionPlanBuilderComponent(new Monosyne.Size(3, 3)))
                .As<BaseActionPlanBuilderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot.Slot4.CleopatraFooterComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SymbolIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
            builder.RegisterType<AlternativeFreeSpinsBgSoundComponent>().InstancePerLifetimeScope();
        }
    }
}
