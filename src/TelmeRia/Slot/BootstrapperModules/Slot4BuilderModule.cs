/*
 * Registers Slot4's components in Autofac after CommonGameStateMachineBuilderModule, one instance
 * per lifetime scope. Several of them, such as CleopatraFooterComponent and
 * CleopatraActionPlanBuilderComponent, come from the Slot4 namespace, and Slot42 also reuses the
 * footer.
 */
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.ReferenceAnticipators;
using TelmeRia.Slot.Slot.Slot4;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.BootstrapperModules {
    public class Slot4BuilderModule : CommonGameStateMachineBuilderModule {
        protected override void Load(ContainerBuilder builder) {
            base.Load(builder);

            // SeparatedResourceSlotParams is exposed as IGraphicsSlotParams. Only SceneVersion is
            // set; the other properties keep their defaults.
            builder.Register(c => new SeparatedResourceSlotParams {
                SceneVersion = ContentSystem.Scenes.SceneVersion.SmallSlot
            }).As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<CleopatraActionPlanBuilderComponent>().As<BaseActionPlanBuilderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<CleopatraFooterComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<GameConfigIconEnumeratorComponent>().As<IconEnumeratorComponent>().InstancePerLifetimeScope();
            // Components that ask for AnticipatorsActivatorComponent receive the reference-based
            // subclass instead.
            builder.RegisterType<ReferenceAnticipatorsActivatorComponent>().As<AnticipatorsActivatorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RightIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            builder.Register(c => new AlternativeFreeSpinsBgSoundComponent(new string[] { "reels_free_spin" }))
                .InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
        }
    }
}
