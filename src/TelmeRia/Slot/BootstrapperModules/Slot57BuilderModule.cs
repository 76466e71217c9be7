/*
 * Configures the Autofac container for one slot game by first running the inherited common
 * game-state-machine registrations and then adding this game's own components. Most of these are
 * FreeFall variants bound to shared base service types such as the footer, reel engine, action
 * plan builder and game logic. Every registration is per lifetime scope, so each scope builds one
 * instance of a component and hands that same instance to every consumer inside it.
 */
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.SlotCommon.Slot57;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot57;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using ReelsEngine;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot57BuilderModule : CommonGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Runs before the game-specific registrations so that, under Autofac's
            // last-registration-wins rule, the bindings below become the defaults for any service
            // the base module also registers.
            base.Load(builder);
            builder.Register(c => new DefaultGraphicsSlotParams
            {
                SceneVersion = SceneVersion.V2
            }).As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            // Exposed under both its own type and GameFeatureManager, and within one scope both
            // lookups yield the same instance.
            builder.RegisterType<StaticLinesBetManager>().AsSelf().As<GameFeatureManager>().InstancePerLifetimeScope();
            builder.RegisterType<FreeFallFooterComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ReelEngineComponent<FreeFallReelsEngine>>().As<ReelEngineComponentBase>().InstancePerLifetimeScope();
            builder.RegisterType<FreeFallActionPlanBuilderComponent>().As<BaseActionPlanBuilderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<FreeFallGameStateMachineComponent>().As<BaseGameLogicComponent>().InstancePerLifetimeScope();
            builder.RegisterType<FreeFallAutoSpinGameLogicComponentListener>().As<SpinGameLogicComponentListener>().InstancePerLifetimeScope();
            builder.RegisterType<FreeFallIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            // Registered only as its own type, so consumers must ask for SimpleMultiplierComponent
            // itself.
            builder.RegisterType<SimpleMultiplierComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RespinRecoveryPopupComponent>().InstancePerLifetimeScope();
            builder.RegisterType<StartGameRequestorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<FreeFallFooterEventSender>().As<FooterEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<FreeFallPopupEventSenderComponent>().As<PopupEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
        }
    }
}
