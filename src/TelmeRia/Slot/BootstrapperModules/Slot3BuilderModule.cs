/*
 * Registers Slot3's components in Autofac on top of the registrations from
 * DynamicGameStateMachineBuilderModule. Every registration is per lifetime scope, so all consumers
 * inside one scope share one instance per service. A concrete type exposed through As<T>() can be
 * resolved only through that base type or interface.
 */
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.CheatArea;
using TelmeRia.Shared.Slot.ScatterGame;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot3;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.BootstrapperModules {
    public class Slot3BuilderModule : DynamicGameStateMachineBuilderModule {
        protected override void Load(ContainerBuilder builder) {
            // Runs first so the base registrations exist. Under Autofac's default, a later
            // registration of the same service wins, so the ones below take precedence over any
            // the base adds.
            base.Load(builder);

            builder.Register(c => new DefaultGraphicsSlotParams {
                SceneVersion = ContentSystem.Scenes.SceneVersion.SmallSlot,
                ShowFooterInMiniGame = false
            }).As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<CustomReelsTouchAreaComponent>().As<ReelsTouchAreaComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot3CheatAreaProvider>().As<ICheatAreaProvider>().InstancePerLifetimeScope();
            builder.RegisterType<Slot3RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot3FooterWithGameStateMachine>().As<FooterComponent>().InstancePerLifetimeScope();

            // Registered as its own type, so any component in the scope that asks for ScatterType
            // receives this instance built with false.
            builder.Register(c => new ScatterType(false)).InstancePerLifetimeScope();
            builder.RegisterType<Slot3SequenceScatterPayComponent>().As<ScatterAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<AnticipatorsActivatorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ShiftIconsConfigReelsPreparer>().InstancePerLifetimeScope();
            builder.RegisterType<GameConfigIconEnumeratorComponent>().As<IconEnumeratorComponent>().InstancePerLifetimeScope();
            builder.Register(c => new AlternativeBgSoundComponentWithScatter("sound", "stop_sound", new[] { "free_spins_bg" }))
                .InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot3AdditionalFreeSpinBgComponent>().InstancePerLifetimeScope();

            // AsSelf together with As<GameFeatureManager> makes both services resolve to the same
            // instance within a scope.
            builder.RegisterType<StaticLinesBetManager>().AsSelf().As<GameFeatureManager>().InstancePerLifetimeScope();
        }
    }
}
