/*
 * Configures the Autofac container for slot 93 on top of the common game state machine module. It
 * swaps in free-fall versions of the game logic, reel engine, action plan builder, footer and
 * footer events behind their shared base types. Every registration is one instance per lifetime
 * scope. base.Load runs first, so these are the later registrations for any service the base also
 * binds.
 */
using Autofac;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.StartSlot;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.LongIcons;
using TelmeRia.Slot.ReferenceAnticipators;
using TelmeRia.Slot.Slot.Slot57;
using TelmeRia.Slot.Slot.Slot93;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using System.Collections.Generic;
using System.Linq;
using ReelEngineComponentBase = TelmeRia.Shared.Slot.EnvironmentComponents.ReelEngineComponentBase;
using IconDescr = ReelsEngine.IconDescr;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot93BuilderModule : CommonGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            builder.RegisterType<StaticLinesBetManager>().As<GameFeatureManager>().AsSelf().InstancePerLifetimeScope();
            builder.Register(x =>
            {
                // Both draw-order lists hold icon 1, and the component is resolved by its own type
                // only.
                return new DefaultIconsDrawOrderComponent(new List<int>() {1},new List<int>(){1});
            }).InstancePerLifetimeScope();
            builder.Register(c =>
            {
                // Only the 4:3 offset and scale are passed, by name; the other ScaleComponent
                // parameters keep their defaults.
                return new ScaleComponent(offset4X3: new Vector2D(-43f,12f), scale4X3: new Vector2D(1.080f,1.080f));
            }).InstancePerLifetimeScope();
           builder.RegisterType<Slot93SlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
           builder.RegisterType<Slot93FreeFallFooterComponent>().As<FooterComponent>().InstancePerLifetimeScope();
           builder.RegisterType<Slot93IconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
           // The free-fall state machine takes the place of the base game logic, and the matching
           // free-fall listener below serves as the spin listener.
           builder.RegisterType<FreeFallGameStateMachineComponent>().As<BaseGameLogicComponent>().InstancePerLifetimeScope();
           builder.RegisterType<FreeFallAutoSpinGameLogicComponentListener>()
                .As<SpinGameLogicComponentListener>()
                .InstancePerLifetimeScope();
            // The generic reel engine component is closed over the slot 93 free-fall engine and
            // exposed as the shared ReelEngineComponentBase named by the alias above.
            builder.RegisterType<ReelEngineComponent<Slot93FreeFallReelsEngine>>().As<ReelEngineComponentBase>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot93FreeFallActionPlanBuilderComponent>().As<BaseActionPlanBuilderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot93ResponseProviderFactory>().As<IProviderFactory>().InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
            builder.RegisterType<FreeFallFooterEventSender>().As<FooterEventSenderComponent>().InstancePerLifetimeScope();
            // These components are registered only under their own types, so they are resolved by
            // class.
            builder.RegisterType<Slot93ScatterGameSelectorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot93RespinRecoveryPopupComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot93StartGameRequestorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ExperienceComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot93FeatureComponent>().InstancePerLifetimeScope();
            builder.RegisterType<PopupEventSenderComponent>().InstancePerLifetimeScope();
        }
    }
}
