/*
 * Sets up the container for a slot game built around FreeFall-prefixed replacements for the
 * footer, icon model, game-state machine, auto-spin listener and footer and popup event senders.
 * It also registers a game-specific reel engine and action-plan builder. Supporting parts include
 * a multiplier, respin recovery popup, start-game requestor, experience component, scaling and
 * centering. Consumers resolving the base service types get these replacements, one per lifetime
 * scope.
 */
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot57;
using TelmeRia.Slot.Slot.Slot84;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.GameStateMachine;
using ContentSystem.Scenes;
using Monosyne;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot84BuilderModule : CommonGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Base registrations come first so the replacements below take precedence for the same
            // services.
            base.Load(builder);

            builder.RegisterType<FreeFallFooterComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            // Only SceneVersion is set, and every other property keeps whatever the
            // DefaultGraphicsSlotParams initializer leaves it.
            builder.Register(c => new DefaultGraphicsSlotParams
            {
                SceneVersion = SceneVersion.OLD_SCENE_VERSION
            }).As<IGraphicsSlotParams>().InstancePerLifetimeScope();

            builder.RegisterType<FreeFallIconModelComponent>().As<DefaultIconModelComponent>()
                .InstancePerLifetimeScope();
            // The FreeFall state machine serves every request for BaseGameLogicComponent, and the
            // listener below likewise replaces SpinGameLogicComponentListener.
            builder.RegisterType<FreeFallGameStateMachineComponent>().As<BaseGameLogicComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<FreeFallAutoSpinGameLogicComponentListener>().As<SpinGameLogicComponentListener>()
                .InstancePerLifetimeScope();
            builder.RegisterType<ReelEngineComponent<Slot84FreeFallReelsEngine>>().As<ReelEngineComponentBase>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot84FreeFallActionPlanBuilderComponent>().As<BaseActionPlanBuilderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<FreeFallFooterEventSender>().As<FooterEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<FreeFallPopupEventSenderComponent>().As<PopupEventSenderComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<SimpleMultiplierComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RespinRecoveryPopupComponent>().InstancePerLifetimeScope();
            builder.RegisterType<StartGameRequestorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ExperienceComponent>().InstancePerLifetimeScope();
            // The first vector is default-constructed, and the second applies 1.08 on both axes.
            builder.Register(c => new ScaleComponent(new Vector2D(), new Vector2D(1.08f, 1.08f)))
                .InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
            // AsSelf and As<GameFeatureManager> expose one shared instance per scope.
            builder.RegisterType<StaticLinesBetManager>().AsSelf().As<GameFeatureManager>().InstancePerLifetimeScope();
        }
    }
}
