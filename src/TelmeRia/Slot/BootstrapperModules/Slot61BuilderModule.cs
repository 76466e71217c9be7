/*
 * Registers one slot game's components on top of the common game-state-machine module. It swaps in
 * the FreeFall footer, icon model, reel engine, action plan builder and event senders, a
 * game-specific state machine and a multiplier manager. The graphics parameters select the V3
 * footer and version-2 scenes. Each component is created once per lifetime scope and shared by all
 * its consumers there.
 */
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.SlotCommon.Slot57;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot57;
using TelmeRia.Slot.Slot.Slot61;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using Monosyne;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot61BuilderModule : CommonGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            builder.Register(c => new DefaultGraphicsSlotParams
            {
                FooterType = FooterType.V3,
                SceneVersion = SceneVersion.V2
            }).As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<FreeFallFooterComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<FreeFallIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot61FreeFallGameStateMachineComponent>().As<BaseGameLogicComponent>().InstancePerLifetimeScope();
            builder.RegisterType<FreeFallAutoSpinGameLogicComponentListener>().As<SpinGameLogicComponentListener>().InstancePerLifetimeScope();
            // Exposed both as itself and as GameFeatureManager; within one scope both resolve to
            // the same instance.
            builder.RegisterType<MultiplierManager>().AsSelf().As<GameFeatureManager>().InstancePerLifetimeScope();
            builder.RegisterType<ReelEngineComponent<FreeFallReelsEngine>>().As<ReelEngineComponentBase>().InstancePerLifetimeScope();
            // The TypedParameter supplies true to a bool constructor parameter, while the other
            // constructor arguments are still resolved from the container.
            builder.RegisterType<FreeFallActionPlanBuilderComponent>().As<BaseActionPlanBuilderComponent>().WithParameter(new TypedParameter(typeof(bool), true)).InstancePerLifetimeScope();
            builder.RegisterType<StartSlotPopupComponent>().InstancePerLifetimeScope();
            builder.RegisterType<FreeFallFooterEventSender>().As<FooterEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<FreeFallPopupEventSenderComponent>().As<PopupEventSenderComponent>().InstancePerLifetimeScope();
            // Built by a lambda with fixed vectors, so container parameters never reach this
            // constructor, and the instance is available only as ScaleComponent itself.
            builder.Register(c=> new ScaleComponent(new Vector2D(-28, 12), new Vector2D(1.07f, 1.07f))).InstancePerLifetimeScope();
            builder.RegisterType<RespinRecoveryPopupComponent>().InstancePerLifetimeScope();
            builder.RegisterType<StartGameRequestorComponent>().InstancePerLifetimeScope();
        }
    }
}
