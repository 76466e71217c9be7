/*
 * Configures the Autofac container for machine 99 on top of the dynamic game-state-machine module.
 * It swaps in free-fall variants of the footer, icon model, game state machine, auto-spin listener
 * and footer event sender. It also reuses the machine 84 free-fall reel engine and action-plan
 * builder, binding each piece to the base type that other components request. All bindings are per
 * lifetime scope, and base.Load runs first so these later registrations win wherever they name the
 * same service.
 */
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot57;
using TelmeRia.Slot.Slot.Slot84;
using TelmeRia.Slot.Slot.Slot99;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Components;
using Monosyne;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot99BuilderModule : DynamicGameStateMachineBuilderModule
    {
        /// <inheritdoc />
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            // Exposed both as IGraphicsSlotParams and as its own type, so within one scope both
            // requests return the same shared instance.
            builder.RegisterType<Slot99SlotParams>()
                .As<IGraphicsSlotParams>()
                .AsSelf()
                .InstancePerLifetimeScope();

            builder.Register((c) => new StartSlotAnimationComponent("sound", false))
                .InstancePerLifetimeScope();

            builder.RegisterType<FreeFallFooterComponent>()
                .As<FooterComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<FreeFallIconModelComponent>()
                .As<DefaultIconModelComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot99FreeFallGameStateMachineComponent>()
                .As<BaseGameLogicComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<FreeFallAutoSpinGameLogicComponentListener>()
                .As<SpinGameLogicComponentListener>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<StaticLinesBetManager>()
                .As<GameFeatureManager>()
                .AsSelf()
                .InstancePerLifetimeScope();

            // Callers asking for ReelEngineComponentBase receive the generic ReelEngineComponent
            // closed over the machine 84 free-fall engine.
            builder.RegisterType<ReelEngineComponent<Slot84FreeFallReelsEngine>>()
                .As<ReelEngineComponentBase>()
                .InstancePerLifetimeScope();

            // The int constructor parameter is fixed at 7 through TypedParameter, while all other
            // parameters are still resolved from the container.
            builder.RegisterType<Slot84FreeFallActionPlanBuilderComponent>()
                .As<BaseActionPlanBuilderComponent>()
                .WithParameter(TypedParameter.From(7))
                .InstancePerLifetimeScope();

            builder.RegisterType<RespinRecoveryPopupComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<StartGameRequestorComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<FreeFallFooterEventSender>()
                .As<FooterEventSenderComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot99GameConfigIconEnumeratorComponent>()
                .As<IconEnumeratorComponent>()
                .InstancePerLifetimeScope();

            // Built by hand with the vectors (-38, 0) and (1.1, 1.1), so neither constructor
            // argument comes from the container.
            builder.Register((c) => new ScaleComponent(new Vector2D(-38, 0), new Vector2D(1.1f, 1.1f)))
                .InstancePerLifetimeScope();

            builder.RegisterType<SlotCenteringComponentLayout>()
                .As<SlotCenteringComponent>()
                .InstancePerLifetimeScope();

            // Registered under its own type only, with no As, so it resolves directly as
            // AnticipatorsActivatorComponent.
            builder.RegisterType<AnticipatorsActivatorComponent>()
                .InstancePerLifetimeScope();
        }
    }
}
